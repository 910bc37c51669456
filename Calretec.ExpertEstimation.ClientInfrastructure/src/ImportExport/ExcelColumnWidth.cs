namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// Represents a single column width to render in Excel.
    /// </summary>
    public sealed class ExcelColumnWidth
    {
        /// <summary>Suggested width in “standard characters” (ignored when <see cref="IsAutoFit"/> is true).</summary>
        public double WidthInCharacters { get; }

        /// <summary>True when Excel should auto‑fit that column.</summary>
        public bool IsAutoFit { get; }

        /// <summary>
        /// Private, so instances come only from Of or the shared AutoFit.
        /// </summary>
        private ExcelColumnWidth(double widthInCharacters, bool autoFit)
        {
            WidthInCharacters = widthInCharacters;
            IsAutoFit = autoFit;
        }

        /// <summary>Returns a fixed‑width hint (e.g. <c>ExcelColumnWidth.Of(14)</c>).</summary>
        public static ExcelColumnWidth Of(double characters) =>
            new ExcelColumnWidth(characters, autoFit: false);

        /// <summary>Shared instance for “let Excel work it out”.</summary>
        public static readonly ExcelColumnWidth AutoFit = new ExcelColumnWidth(0, autoFit: true);
    }
}
