namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// Base of a spreadsheet row read or written through its public properties, one column each
    /// ([ExcelStyle] gives the header and cell style; [Required] marks columns that must have a
    /// value).
    /// </summary>
    public abstract class ExcelRow : IExcelRow
    {
    }
}
