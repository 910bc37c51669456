/*
 * Fills the quantity column of the direct cost estimates Excel export. It covers the column
 * definition, the header row, schedule items, cost estimate lines, the unit and resource
 * summaries, and the opening and closing rows of exploded matrix items and group resources. Each
 * method adds exactly one cell to the row it receives, so this column's position depends only on
 * the order in which the column managers are called for a row. Quantities are converted by
 * GetQuantityVariantValue from the base class and get a number format whose decimal count comes
 * from the report options; other rows get a blank or fixed heading styled by the context's shared
 * formats.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    public class DirectCostEstimatesXLSXExportQuantityColumnDataManager :
        ColumnDataManagerBase,
        IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Returns the Quantity member of DirectCostEstimatesXLSXColumn, which is the only place
        /// this manager states which column it fills.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Quantity;

        public void CreateColumn(
            IXlSheet sheet,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            // The width is set while the column object is still open, because the using
            // declaration disposes it only when the method ends.
            using var column = sheet.CreateColumn();
            column.WidthInCharacters = 7.43f;
        }

        public void CreateColumnHeader(
            IXlRow row,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // The same fixed text is reused by the unit summary and resource summary headers
            // below, so all three header rows read alike.
            cell.Value = "Quantity";
            cell.ApplyFormatting(context.HeadingCellFormatting);
        }

        public void ExportScheduleItemValue(
            IXlRow row,
            CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();

            // The base class helper may return a value that is not numeric, which is why the
            // number format further down is guarded.
            cell.Value = GetQuantityVariantValue(
                scheduleItem.Quantity,
                context);
            cell.ApplyFormatting(context.ScheduleItemFormatting);

            // Only numeric values get a number format. The pattern is "#,0." followed by
            // ReportQuantity zeros, so with ReportQuantity = 2 it becomes "#,0.00" and 1234.5
            // shows as 1,234.50 with a thousands separator.
            if (cell.Value.IsNumeric)
            {
                // This is set after ApplyFormatting so that it is laid over the schedule item
                // formatting instead of coming before it.
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportQuantity));
            }
        }

        public void ExportCostEstimateLine(
            IXlRow row,
            CostEstimateLineReportModel costEstimateLine,
            XlCellFormatting costEstimateLineFormat,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.Value = GetQuantityVariantValue(
                costEstimateLine.Quantity,
                context);
            // Uses the formatting passed in by the caller rather than a context format, so the
            // caller decides how each line is styled.
            cell.ApplyFormatting(costEstimateLineFormat);

            // Uses the same decimal rule as schedule items, so a line and its schedule item show
            // quantities with equal precision.
            if (cell.Value.IsNumeric)
            {
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportQuantity));
            }
        }

        public void CreateExplodedMatrixItemOpening(
            IXlRow row,
            MatrixItemReportModel matrixItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Opening and closing rows of an exploded matrix item carry no quantity. The empty
            // value still receives the matrix item formatting so that the row's styling runs
            // through this column.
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
            // Group resource bracket rows follow the same pattern as matrix items, but use the
            // group resource formatting.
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
            // Section headings create a styled cell and assign no value, so the heading row stays
            // formatted across this column.
            using var cell = row.CreateCell();
            cell.ApplyFormatting(context.ScheduleItemFormatting);
        }

        public void CreateUnitSummaryHeader(
            IXlRow row,
            CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.ApplyFormatting(context.HeadingCellFormatting);
            cell.Value = "Quantity";
        }

        public void ExportUnitSummaryValue(
            IXlRow row,
            UnitSummaryReportModel unit,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Summary rows have no per-line format parameter, so they take
            // CostEstimateLineFormatting from the context instead.
            cell.Value = GetQuantityVariantValue(
                unit.Quantity,
                context);
            cell.ApplyFormatting(context.CostEstimateLineFormatting);

            if (cell.Value.IsNumeric)
            {
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportQuantity));
            }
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
            cell.Value = "Quantity";
        }

        public void ExportResourceSummaryValue(
            IXlRow row,
            ResourceListItemModel resource,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // The resource summary places a resource's Usage in the quantity column, with the same
            // ReportQuantity decimals.
            cell.Value = GetQuantityVariantValue(
                resource.Usage,
                context);
            cell.ApplyFormatting(context.CostEstimateLineFormatting);

            if (cell.Value.IsNumeric)
            {
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportQuantity));
            }
        }
    }
}
