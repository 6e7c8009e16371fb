/*
 * Shows the result of a driver scan in a window owned by a native main window, and reports the
 * user's choice through ReturnValue. The constructor checks its arguments, attaches the window to
 * the native owner handle and builds a ScanResultsWizardData from two native bitmaps, a button
 * rectangle and localized strings; that object becomes the DataContext. The description is
 * formatted with bold, colored button names and parsed as XAML inlines into DescriptionControl.
 * Each button handler stores an EReturnCode value and closes the window, while Alt+F4 only records
 * eRC_Close.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Documents;
using System.Windows.Controls;

namespace Wizards.ScanResults
{
    /// <summary>
    /// Values reached through the window's DataContext: the Update All button's images, position
    /// and size, the driver count and the localized texts.
    /// </summary>
    public class ScanResultsWizardData
    {
        public double UpdateAllWidth { get; set; }
        public double UpdateAllHeight { get; set; }
        public double UpdateAllPosX { get; set; }
        public double UpdateAllPosY { get; set; }
        public int CountDrivers { get; set; }
        public string TitleString { get; set; }
        public string CountDriversString { get; set; }
        public string DescriptionString { get; set; }
        public string ReadyToUpdateString { get; set; }
        public BitmapSource UpdateAllNormal { get; set; }
        public BitmapSource UpdateAllHover { get; set; }
    }

    /// <summary>
    /// Interaction logic for ScanResultsWizard.xaml
    /// </summary>
    public partial class ScanResultsWizard : Window
    {
        /// <summary>
        /// Outcome codes, exposed as int through ReturnValue.
        /// </summary>
        private enum EReturnCode : int
        {
            eRC_Failed = 0,
            eRC_Close = 1,
            eRC_ReadyToUpdate = 2,
            eRC_UpdateAll = 3
        }

        /// <summary>
        /// Starts at 0, which equals eRC_Failed, until the failed-argument path or a handler sets
        /// it.
        /// </summary>
        private Int32 m_returnValue;
        public int ReturnValue 
        { 
            get { return m_returnValue; }
            private set { m_returnValue = value; }
        }

        /// <summary>
        /// Wraps the text in a TextBlock in the WPF presentation namespace and parses it, so Span
        /// and Bold markup becomes formatted inlines; returns null when the result is not a
        /// TextBlock, otherwise the inlines as a list.
        /// </summary>
        private IEnumerable<Inline> ParseInlines(string text)
        {
            TextBlock textBlock = XamlReader.Parse(
            "<TextBlock xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
            text + "</TextBlock>") as TextBlock;
            if (textBlock == null)
            {
                return null;
            }
            return textBlock.Inlines.ToList();
        }

        /// <summary>
        /// Converts both native bitmaps to BitmapSource, copies the rectangle's position and size
        /// and fills the strings; it also fills DescriptionControl, so InitializeComponent must
        /// have run first.
        /// </summary>
        private ScanResultsWizardData InitDataContext(ITranslations translation, IntPtr HBitmapNormalStateButtonUpdateAllTop, IntPtr HBitmapHoverStateButtonUpdateAllTop, Rect buttonUpdateAllTopRect, UInt32 updatesAvailableCount)
        {
            ScanResultsWizardData data = new ScanResultsWizardData();

            // No palette, the whole bitmap and default size options.
            data.UpdateAllNormal = Imaging.CreateBitmapSourceFromHBitmap(
                    HBitmapNormalStateButtonUpdateAllTop,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());

            data.UpdateAllHover = Imaging.CreateBitmapSourceFromHBitmap(
                    HBitmapHoverStateButtonUpdateAllTop,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());

            data.UpdateAllPosX = buttonUpdateAllTopRect.X;
            data.UpdateAllPosY = buttonUpdateAllTopRect.Y;
            data.UpdateAllWidth = buttonUpdateAllTopRect.Width;
            data.UpdateAllHeight = buttonUpdateAllTopRect.Height;

            data.TitleString = translation.GetStringById(LanguageIDs.YOUR_PC_SCAN_IS_COMPLETE);
            // A count of 1 picks the singular text; otherwise the count fills {0}, so 5 gives the
            // plural text with 5 in it.
            data.CountDriversString = updatesAvailableCount == 1 ? translation.GetStringById(LanguageIDs.RESULT_ONE_OUT_OF_DATE_DRIVER_FOUND) : string.Format(translation.GetStringById(LanguageIDs.RESULT_XX_OUT_OF_DATE_DRIVERS_FOUND), updatesAvailableCount);

            // Translated text goes in unescaped, so it must be valid inline XAML content;
            // characters such as < or & are read as markup.
            string strUpdateAll = "<Span Foreground=\"#2b5e9c\"><Bold>" + translation.GetStringById(LanguageIDs.UPDATE_ALL) + "</Bold></Span>";
            string strUpdate = "<Span Foreground=\"#2b5e9c\"><Bold>" + translation.GetStringById(LanguageIDs.UPDATE) + "</Bold></Span>";
            // {0} receives the bold Update All span and {1} the bold Update span.
            data.DescriptionString = string.Format(translation.GetStringById(LanguageIDs.DESCRIPTION_MESSAGEBOX_WITH_UPDATE_ALL), strUpdateAll, strUpdate);

            // DescriptionControl gets the parsed runs directly; a null result leaves it empty.
            var inlines = ParseInlines(data.DescriptionString);
            if (inlines != null)
            {
                DescriptionControl.Inlines.AddRange(inlines);
            }

            data.ReadyToUpdateString = translation.GetStringById(LanguageIDs.READY_TO_UPDATE);

            return data;
        }

        public ScanResultsWizard(ref ITranslations translation, IntPtr hWndMainWindow, UInt32 countAvailableDriversForUpdate, IntPtr HBitmapNormalStateButtonUpdateAllTop, IntPtr HBitmapHoverStateButtonUpdateAllTop, Rect buttonUpdateAllTopRect)
        {
            // Any null, zero or empty argument, or a count of 0, records eRC_Failed and closes
            // before InitializeComponent, so the window gets no content.
            if (translation == null ||
                hWndMainWindow == IntPtr.Zero || 
                countAvailableDriversForUpdate < 1 ||
                HBitmapNormalStateButtonUpdateAllTop == IntPtr.Zero || 
                HBitmapHoverStateButtonUpdateAllTop == IntPtr.Zero || 
                buttonUpdateAllTopRect.IsEmpty)
            {
                ReturnValue = (Int32)EReturnCode.eRC_Failed;
                Close();
                return;
            }

            InitializeComponent();
            ShowInTaskbar = false;

            // EnsureHandle creates the HWND before the window is shown, so the native main window
            // can be set as its owner.
            var wndHelper = new WindowInteropHelper(this);
            wndHelper.EnsureHandle();
            wndHelper.Owner = hWndMainWindow;

            // The count is at least 1 here, so the arrow is hidden only when exactly one driver
            // was found.
            if (countAvailableDriversForUpdate < 2)
            {
                ArrowDown.Visibility = System.Windows.Visibility.Hidden;
            }

            // Must follow InitializeComponent, because InitDataContext writes into
            // DescriptionControl.
            this.DataContext = InitDataContext(translation, HBitmapNormalStateButtonUpdateAllTop, HBitmapHoverStateButtonUpdateAllTop, buttonUpdateAllTopRect, countAvailableDriversForUpdate);
            this.KeyDown += new KeyEventHandler(OnKeyDown);
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with the real key in SystemKey; this only records
            // eRC_Close and does not call Close.
            if (e.Key == Key.System && e.SystemKey == Key.F4)
            {
                ReturnValue = (Int32)EReturnCode.eRC_Close;
            }
        }

        void OnButtonUpdateAllClick(object sender, RoutedEventArgs e)
        {
            ReturnValue = (Int32)EReturnCode.eRC_UpdateAll;
            Close();
        }

        void OnButtonReadyToUpdateClick(object sender, RoutedEventArgs e)
        {
            ReturnValue = (Int32)EReturnCode.eRC_ReadyToUpdate;
            Close();
        }

        /// <summary>
        /// Same code as the Alt+F4 path.
        /// </summary>
        void OnButtonCloseClick(object sender, RoutedEventArgs e)
        {
            ReturnValue = (Int32)EReturnCode.eRC_Close;
            Close();
        }
    }
}
