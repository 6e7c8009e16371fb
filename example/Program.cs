using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using Wizards.ScanResults;

namespace Wizards.Example
{
    /// <summary>
    /// English text for every LanguageIDs id; the text is well-formed XAML inline content.
    /// </summary>
    public class EnglishTranslations : ITranslations
    {
        private readonly Dictionary<int, string> m_strings = new Dictionary<int, string>
        {
            { LanguageIDs.RESULT_ONE_OUT_OF_DATE_DRIVER_FOUND, "1 out-of-date driver found" },
            { LanguageIDs.UPDATE_ALL, "Update All" },
            { LanguageIDs.UPDATE, "Update" },
            { LanguageIDs.YOUR_PC_SCAN_IS_COMPLETE, "Your PC scan is complete" },
            { LanguageIDs.RESULT_XX_OUT_OF_DATE_DRIVERS_FOUND, "{0} out-of-date drivers found" },
            { LanguageIDs.DESCRIPTION_MESSAGEBOX_WITH_UPDATE_ALL, "Click {0} to update all drivers at once, or click {1} beside a driver to update it alone." },
            { LanguageIDs.READY_TO_UPDATE, "Ready to update" }
        };

        public string GetStringById(int index)
        {
            return m_strings[index];
        }
    }

    /// <summary>
    /// The caller's part: opens the scan results dialog over a plain main window and prints the
    /// user's choice. The first argument is the driver count, 5 when none is given.
    /// </summary>
    public static class Program
    {
        private static IntPtr MakeHBitmap(int width, int height, Color color)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(color);
                }
                return bitmap.GetHbitmap();
            }
        }

        [STAThread]
        public static void Main(string[] args)
        {
            UInt32 count = args.Length > 0 ? UInt32.Parse(args[0]) : 5;

            Window mainWindow = new Window { Title = "Example main window", Width = 640, Height = 480 };
            mainWindow.Show();
            IntPtr hWndMainWindow = new WindowInteropHelper(mainWindow).Handle;

            IntPtr hBitmapNormal = MakeHBitmap(120, 32, Color.SteelBlue);
            IntPtr hBitmapHover = MakeHBitmap(120, 32, Color.Orange);
            Rect buttonUpdateAllRect = new Rect(0, 0, 120, 32);

            ITranslations translations = new EnglishTranslations();
            ScanResultsWizard wizard = new ScanResultsWizard(ref translations, hWndMainWindow, count, hBitmapNormal, hBitmapHover, buttonUpdateAllRect);
            try
            {
                wizard.ShowDialog();
            }
            catch (InvalidOperationException)
            {
                // Invalid arguments: the wizard has already closed itself.
            }
            Console.WriteLine("ReturnValue: " + wizard.ReturnValue);
            mainWindow.Close();
        }
    }
}
