/*
 * Lays out the to-do list report with the model as its only record and one table bound to its
 * Items member, showing eight columns, three of them dates.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ToDoList
{
    /// <summary>
    /// To-do list: one row per to-do item.
    /// </summary>
    public class ToDoListReport : ExpertEstimationReport
    {
        public ToDoListReport(ToDoListReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            // The four cell formatters are the base report's own methods, so any number cells here
            // are formatted the same way as in the other reports.
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // The band is not built directly in the constructor; it is built in a callback handed
            // to the base report.
            AddDynamicContent(() =>
            {
                // Columns print left to right in this order. Each second argument names an item
                // property as a string, so renaming that property in the model is not caught when
                // compiling.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Priority", "Priority"),
                    new ReportColumn("Entered", "DateEntered", ReportColumnFormat.Date),
                    new ReportColumn("Required By", "RequiredBy", ReportColumnFormat.Date),
                    new ReportColumn("Completed", "CompletedDate", ReportColumnFormat.Date),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Entered By", "EnteredBy"),
                    new ReportColumn("Responsibility", "Responsibility"),
                    new ReportColumn("Comment", "Comment"));
            });
        }
    }
}
