/*
 * Numeric identifiers passed to ITranslations.GetStringById to fetch the scan results window's
 * localized texts.
 */
namespace Wizards
{
    public static class LanguageIDs
    {
        public const int RESULT_ONE_OUT_OF_DATE_DRIVER_FOUND = 386;
        public const int UPDATE_ALL = 388;
        public const int UPDATE = 442;
        public const int YOUR_PC_SCAN_IS_COMPLETE = 578;
        /// <summary>
        /// Formatted with the driver count as {0}.
        /// </summary>
        public const int RESULT_XX_OUT_OF_DATE_DRIVERS_FOUND = 579;
        public const int DESCRIPTION_MESSAGEBOX_WITH_UPDATE_ALL = 580;
        public const int READY_TO_UPDATE = 581;
    }
}
