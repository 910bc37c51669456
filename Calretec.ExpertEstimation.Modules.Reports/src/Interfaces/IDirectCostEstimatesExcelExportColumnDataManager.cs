/*
 * Defines one column's part in the direct cost estimates XLSX export. The implementer writes into
 * rows for every kind of report line: headers, schedule items, cost estimate lines, exploded
 * matrix items and group resources, and the unit and resource summary sections. Every method
 * receives the same export context. CreateColumn alone works on the whole sheet; the rest each
 * work on a single row.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export;

namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces
{
    public interface IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// The column is identified by a DirectCostEstimatesXLSXColumn value rather than by its
        /// position.
        /// </summary>
        DirectCostEstimatesXLSXColumn Order { get; }

        void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context);
        void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context);
        void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context);
        /// <summary>
        /// Unlike the other row methods, this one receives its cell formatting from the caller.
        /// </summary>
        void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context);
        /// <summary>
        /// Matrix items and group resources each have an Opening and a Closing method that take the
        /// same model, so both bracketing rows can draw on it.
        /// </summary>
        void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context);
        void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context);
        void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context);
        void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context);
        void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context);
        /// <summary>
        /// The summary headers take the schedule item, while the section headings take only the
        /// context.
        /// </summary>
        void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context);
        void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context);
        void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context);
        void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context);
        void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context);
    }
}
