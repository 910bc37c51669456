namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// A row of a spreadsheet export or import: its public properties are its cells.
    /// </summary>
    public interface IExcelRow
    {
    }

    /// <summary>
    /// A row laid out cell by cell rather than from properties (titles, totals, spans).
    /// </summary>
    public interface IManualExcelRow : IExcelRow
    {
        IReadOnlyCollection<ExcelCell> Cells { get; }
    }
}
