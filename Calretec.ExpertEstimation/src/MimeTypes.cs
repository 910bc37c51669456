namespace Calretec.ExpertEstimation
{
    /// <summary>
    /// MIME types the application recognises for attachments.
    /// </summary>
    public static class MimeTypes
    {
        /// <summary>
        /// The spreadsheet types (by file extension: .xls, .xlsx, .xlsm, .xlsb) that can be attached
        /// as spreadsheets and read for named cells.
        /// </summary>
        public static readonly string[] ExcelTypes =
        {
            "application/vnd.ms-excel",
            "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            "application/vnd.ms-excel.sheet.macroEnabled.12",
            "application/vnd.ms-excel.sheet.binary.macroEnabled.12"
        };
    }
}
