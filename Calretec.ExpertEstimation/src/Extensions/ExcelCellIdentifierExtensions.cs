using Calretec.ExpertEstimation.Dtos.ProjectAttachments;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Set of extensions to extend functionality of the <see cref="ExcelCellIdentifier"/> class.
    /// </summary>
    public static class ExcelCellIdentifierExtensions
    {
        /// <summary>
        /// Null gives an empty string; otherwise the spreadsheet name and cell are joined as
        /// "Sheet.Cell".
        /// </summary>
        public static string ToDisplayString(this ExcelCellIdentifier id)
        {
            return id != null
                ? id.SpreadsheetName + "." + id.NameCell
                : string.Empty;
        }
    }
}
