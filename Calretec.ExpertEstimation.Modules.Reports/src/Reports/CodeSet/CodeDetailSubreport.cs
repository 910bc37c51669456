/*
 * Lays out the code table of a code set report as a subreport. The band is added straight away in
 * the constructor, not through a deferred callback. No DataSource is set here. The columns show
 * code name, description and unit, then quantity, rate and total in their number formats.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetValues;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeSet
{
    /// <summary>
    /// The codes of a code set report, one row each; the caller binds it to the report model.
    /// </summary>
    public class CodeDetailSubreport : SubReportBase
    {
        public CodeDetailSubreport(CodeSetReportModel reportModel)
            : base(reportModel)
        {
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // The width is read once, at construction.
            float width = PageWidth - Margins.Left - Margins.Right;
            PlainReportLayout.AddTableBand(this, "Codes", width, formatters,
                new ReportColumn("Code", "Name"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Rate", "Rate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "Total", ReportColumnFormat.Total));
        }
    }
}
