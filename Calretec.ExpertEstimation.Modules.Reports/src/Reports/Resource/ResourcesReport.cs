/*
 * Prints resource groups, each with a table of its resources, followed by a totals table. Inside
 * the deferred callback it creates a DevExpress detail report band bound to the model's
 * ResourcesReport member and adds it to the report. It then fills that band with the resource
 * table and finally adds the totals table to the report itself. The group band is created and
 * added before its table is placed inside it.
 */
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Resource
{
    /// <summary>
    /// Resources report: each resource group of the model (by type, category or supplier, as the
    /// options chose) with one row per resource, then the project totals.
    /// </summary>
    public class ResourcesReport : ExpertEstimationReport
    {
        public ResourcesReport(ProjectResourcesReportModel reportModel)
            : base(reportModel)
        {
            // The model is the report's single record; both the groups band and the totals table
            // resolve their members beneath it.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;

            AddDynamicContent(() =>
            {
                // Level is set to the number of bands the report holds when the callback runs.
                var groups = new DetailReportBand
                {
                    Dpi = 254F,
                    Name = "ResourcesReportDetailReport",
                    DataMember = nameof(ProjectResourcesReportModel.ResourcesReport),
                    Level = Bands.Count
                };
                // A detail report band holds its own detail band; height zero keeps it from taking
                // space, so only the nested table prints for each group.
                groups.Bands.Add(new DetailBand { Dpi = 254F, HeightF = 0F, Name = "ResourcesReportDetail" });
                Bands.Add(groups);

                // The data member is Resources of each group, resolved under the groups band's
                // current record. Base Rate and Rate both use the rate format.
                PlainReportLayout.AddTableBand(groups, nameof(ResourcesReportModel.Resources), width, formatters,
                    new ReportColumn("Resource", "ResourceName"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Type", "ResourceType"),
                    new ReportColumn("Category", "ResourceCategoryPath"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("State", "State"),
                    new ReportColumn("Use in Project", "UseInProject", ReportColumnFormat.Quantity),
                    new ReportColumn("Base Rate", "BaseRate", ReportColumnFormat.Rate),
                    new ReportColumn("Rate", "CalculatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Value in Project", "ValueInProject", ReportColumnFormat.Total),
                    new ReportColumn("% of Project", "ProjectPercentage", ReportColumnFormat.Percentage));

                // Added to the report rather than to groups, so it prints from the model's Totals
                // rather than once per group.
                PlainReportLayout.AddTableBand(this, nameof(ProjectResourcesReportModel.Totals), width, formatters,
                    new ReportColumn("Total Use in Project", "TotalUseInProject", ReportColumnFormat.Quantity),
                    new ReportColumn("Total Value in Project", "TotalValueInProject", ReportColumnFormat.Total),
                    new ReportColumn("% of Project", "TotalProjectPercentage", ReportColumnFormat.Percentage));
            });
        }
    }
}
