/*
 * Sub-report holding one nine-column resources table, from name and type to use, rate, value and
 * share of the project. No data source is set here, so the table prints rows only once the
 * embedding report binds one.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Resource
{
    /// <summary>
    /// The resources of one category or supplier group; the caller binds it to that group.
    /// </summary>
    public class ProjectResourceLineSubreport : SubReportBase
    {
        public ProjectResourceLineSubreport(ProjectResourcesReportModel reportModel)
            : base(reportModel)
        {
            // The four inherited formatters are bundled so that each formatted column can be given
            // the one its format names.
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // Use is a quantity, CalculatedRate a rate, value a total and share a percentage; the
            // first five columns are plain text. Compared with ResourcesReport, it has no Category
            // or Base Rate column.
            PlainReportLayout.AddTableBand(this, "Resources", width, formatters,
                new ReportColumn("Resource", "ResourceName"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Type", "ResourceType"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("State", "State"),
                    new ReportColumn("Use in Project", "UseInProject", ReportColumnFormat.Quantity),
                    new ReportColumn("Rate", "CalculatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Value in Project", "ValueInProject", ReportColumnFormat.Total),
                    new ReportColumn("% of Project", "ProjectPercentage", ReportColumnFormat.Percentage));
        }
    }
}
