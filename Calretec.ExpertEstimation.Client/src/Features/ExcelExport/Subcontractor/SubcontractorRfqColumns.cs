namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor
{
    /// <summary>
    /// The column headers of the RFQ workbook, A to I (column J, the hidden item id, has no
    /// header). The import finds its cells by these headers, so they must not change.
    /// </summary>
    public static class SubcontractorRfqColumns
    {
        public const string Line = "Line";
        public const string Item = "Item";
        public const string Description = "Description";
        public const string Quantity = "Quantity";
        public const string EstimatedQuantity = "EstimatedQuantity";
        public const string Unit = "Unit";
        public const string QuotedRate = "QuotedRate";
        public const string QuotedTotal = "QuotedTotal";
        public const string Comments = "Comments";

        /// <summary>
        /// Zero-based index of the QuotedTotal column (H).
        /// </summary>
        public const int QuotedTotalColumnIndex = 7;

        public static readonly string[] All =
        {
            Line, Item, Description, Quantity, EstimatedQuantity, Unit, QuotedRate, QuotedTotal, Comments
        };
    }
}
