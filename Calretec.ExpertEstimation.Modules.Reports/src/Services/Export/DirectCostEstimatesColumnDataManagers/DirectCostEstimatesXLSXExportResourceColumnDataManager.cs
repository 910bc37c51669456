/*
 * Fills the resource column of the direct cost estimates Excel export, one cell per call, to match
 * the other column managers. Only cost estimate lines and resource summary rows hold text here:
 * the resource name of a line and the name of a resource. Schedule items, bracket rows, section
 * headings and unit summary rows all get a cell without content that carries the context's
 * matching formatting. No number format is set anywhere in this manager, because the values are
 * names rather than quantities.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    public class DirectCostEstimatesXLSXExportResourceColumnDataManager :
        ColumnDataManagerBase,
        Interfaces.IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Returns the Resource member of DirectCostEstimatesXLSXColumn, which is the only place
        /// this manager states which column it fills.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Resource;

        public void CreateColumn(
            IXlSheet sheet,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var column = sheet.CreateColumn();
            // At 10 characters this column is wider than the quantity and rate columns, which are
            // 7.43 each.
            column.WidthInCharacters = 10;
        }

        public void CreateColumnHeader(
            IXlRow row,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.Value = "Resource";
            cell.ApplyFormatting(context.HeadingCellFormatting);
        }

        public void ExportScheduleItemValue(
            IXlRow row,
            CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Schedule item rows have no resource of their own. An empty text value is written so
            // that the cell still takes the schedule item formatting.
            cell.Value = string.Empty;
            cell.ApplyFormatting(context.ScheduleItemFormatting);
        }

        public void ExportCostEstimateLine(
            IXlRow row,
            CostEstimateLineReportModel costEstimateLine,
            XlCellFormatting costEstimateLineFormat,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // The resource name is written as given, with the caller's per-line format and no
            // number format.
            cell.Value = costEstimateLine.ResourceName;
            cell.ApplyFormatting(costEstimateLineFormat);
        }

        public void CreateExplodedMatrixItemOpening(
            IXlRow row,
            MatrixItemReportModel matrixItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Matrix item bracket rows leave this column empty but styled, so the bracket
            // formatting spans the whole row.
            cell.Value = XlVariantValue.Empty;
            cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
        }

        public void CreateExplodedMatrixItemClosing(
            IXlRow row,
            MatrixItemReportModel matrixItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.Value = XlVariantValue.Empty;
            cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
        }

        public void CreateExplodedGroupResourceOpening(
            IXlRow row,
            GroupResourceReportModel groupResource,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Group resource bracket rows follow the same rule, using the group resource
            // formatting.
            cell.Value = XlVariantValue.Empty;
            cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
        }

        public void CreateExplodedGroupResourceClosing(
            IXlRow row,
            GroupResourceReportModel groupResource,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.Value = XlVariantValue.Empty;
            cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
        }

        public void CreateUnitSummarySectionHeading(
            IXlRow row,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            // A section heading gets a styled cell with no value assigned.
            using var cell = row.CreateCell();
            cell.ApplyFormatting(context.ScheduleItemFormatting);
        }

        public void CreateUnitSummaryHeader(
            IXlRow row,
            CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Unlike the other columns, the unit summary header has no text here, so only the
            // heading style appears.
            cell.ApplyFormatting(context.HeadingCellFormatting);
        }

        public void ExportUnitSummaryValue(
            IXlRow row,
            UnitSummaryReportModel unit,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Unit summary rows hold nothing in this column. The cell exists only to carry
            // CostEstimateLineFormatting and keep the row's styling continuous.
            cell.ApplyFormatting(context.CostEstimateLineFormatting);
        }

        public void CreateResourceSummarySectionHeading(
            IXlRow row,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.ApplyFormatting(context.ScheduleItemFormatting);
        }

        public void CreateResourceSummaryHeader(
            IXlRow row,
            CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.ApplyFormatting(context.HeadingCellFormatting);
            // In the resource summary this column becomes the name column, with the header "Name"
            // matching the value below.
            cell.Value = $"Name";
        }

        public void ExportResourceSummaryValue(
            IXlRow row,
            ResourceListItemModel resource,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.ApplyFormatting(context.CostEstimateLineFormatting);
            // The value is assigned after the formatting; the order does not matter here because
            // no number format is involved.
            cell.Value = resource.Name;
        }
    }
}
