namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    public sealed class ExcelCell
    {
        /// <summary>Special marker that an exporter can treat as “blank, but ensure the cell exists”.</summary>
        public const string EmptyCell = "\u200B"; // zero-width space

        public string Text { get; set; } = EmptyCell;

        /// <summary>
        /// Inclusive range: StartColumn 2 to EndColumn 4 gives a span of 3. The defaults of 1 and 1
        /// give a span of 1.
        /// </summary>
        public int ColumnSpan => EndColumn - StartColumn + 1;

        public int StartColumn { get; set; } = 1;

        public int EndColumn { get; set; } = 1;

        public string StyleKey { get; set; }
    }

}
