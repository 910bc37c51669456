using DevExpress.XtraPrinting;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource
{
    /// <summary>
    /// Group resources report: one row per group resource with its rate and resource type totals,
    /// and its code allocation when the report is shown for code allocations.
    /// </summary>
    public class GroupResourcesReport : ExpertEstimationReport
    {
        /// <summary>
        /// Padding of the code allocation column, shared with the subreports that add it.
        /// </summary>
        public static readonly PaddingInfo CodeAllocationColumnPadding = new PaddingInfo(10, 10, 0, 0, 254F);

        public GroupResourcesReport(GroupResourcesReportModel reportModel, bool showCodeAllocations = false)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;

            var columns = new System.Collections.Generic.List<ReportColumn>
            {
                new ReportColumn("Resource", "Name"),
                new ReportColumn("Description", "Description"),
                new ReportColumn("Unit", "Unit"),
                new ReportColumn("Use in Project", "UseInProject", ReportColumnFormat.Quantity),
                new ReportColumn("Rate", "Rate", ReportColumnFormat.Rate),
                new ReportColumn("Labour", "LabourTotal", ReportColumnFormat.Total),
                new ReportColumn("Material", "MaterialTotal", ReportColumnFormat.Total),
                new ReportColumn("Plant", "PlantTotal", ReportColumnFormat.Total),
                new ReportColumn("Subcontract", "SubcontractTotal", ReportColumnFormat.Total),
                new ReportColumn("Other", "OtherTotal", ReportColumnFormat.Total),
                new ReportColumn("Total", "Total", ReportColumnFormat.Total)
            };
            if (showCodeAllocations)
            {
                columns.Add(new ReportColumn("Code", "CodeAllocation"));
            }

            AddDynamicContent(() => PlainReportLayout.AddTableBand(this, "GroupResources", width, formatters, columns.ToArray()));
        }
    }
}
