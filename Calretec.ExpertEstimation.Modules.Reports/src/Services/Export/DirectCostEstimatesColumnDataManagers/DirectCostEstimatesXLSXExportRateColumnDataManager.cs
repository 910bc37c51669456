/*
 * Fills the rate column of the direct cost estimates Excel export, with one cell for each call on
 * each kind of row. Rates are converted by GetRateVariantValue from the base class, and each value
 * is taken from a different member depending on the row: the first totals entry for a schedule
 * item, ResourceRate for a line, Per for a unit summary and Rate for a resource summary. Numeric
 * results get a number format whose decimals come from ReportRate. Bracket rows and section
 * headings get an empty cell styled by the context's shared formats, which keeps the row's
 * appearance continuous.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    public class DirectCostEstimatesXLSXExportRateColumnDataManager :
        ColumnDataManagerBase,
        IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Returns the Rate member of DirectCostEstimatesXLSXColumn, which is the only place this
        /// manager states which column it fills.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Rate;

        public void CreateColumn(
            IXlSheet sheet,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var column = sheet.CreateColumn();
            // The width is set before the using declaration disposes the column when the method
            // returns.
            column.WidthInCharacters = 7.43f;
        }

        public void CreateColumnHeader(
            IXlRow row,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            cell.Value = "Rate";
            cell.ApplyFormatting(context.HeadingCellFormatting);
        }

        public void ExportScheduleItemValue(
            IXlRow row,
            CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();

            // The rate comes from the first entry of CostScheduleItemTotals only. If the
            // collection is empty, the index throws.
            cell.Value = GetRateVariantValue(
                scheduleItem.CostScheduleItemTotals[0].EstimatedRate,
                context);
            cell.ApplyFormatting(context.ScheduleItemFormatting);

            // Only numeric results get a format of "#,0." plus ReportRate zeros. For example,
            // ReportRate = 3 gives "#,0.000", so 12.5 shows as 12.500.
            if (cell.Value.IsNumeric)
            {
                // This is assigned after ApplyFormatting so that it is laid over the schedule item
                // formatting.
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportRate));
            }
        }

        public void ExportCostEstimateLine(
            IXlRow row,
            CostEstimateLineReportModel costEstimateLine,
            XlCellFormatting costEstimateLineFormat,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // A cost estimate line shows the rate of its resource, styled with the per-line format
            // supplied by the caller.
            cell.Value = GetRateVariantValue(
                costEstimateLine.ResourceRate,
                context);
            cell.ApplyFormatting(costEstimateLineFormat);

            if (cell.Value.IsNumeric)
            {
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportRate));
            }
        }

        public void CreateExplodedMatrixItemOpening(
            IXlRow row,
            MatrixItemReportModel matrixItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // Matrix item bracket rows have no rate. The empty value keeps the matrix item styling
            // across this column.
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
            // Group resource bracket rows are likewise left empty, using the group resource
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
            cell.ApplyFormatting(context.HeadingCellFormatting);
            // The header names the schedule item's unit. For example, Unit "m2" gives "Per m2",
            // and a null Unit leaves just "Per ".
            cell.Value = $"Per {scheduleItem.Unit}";
        }

        public void ExportUnitSummaryValue(
            IXlRow row,
            UnitSummaryReportModel unit,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // The unit summary value is Per, which lines up under the "Per" header written above.
            cell.Value = GetRateVariantValue(
                unit.Per,
                context);
            cell.ApplyFormatting(context.CostEstimateLineFormatting);

            // The same ReportRate decimals apply here as in the main rows, so summary rates match
            // line rates in precision.
            if (cell.Value.IsNumeric)
            {
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportRate));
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
            // The interpolated string has no placeholders, so the header is the plain text Rate.
            cell.Value = $"Rate";
        }

        public void ExportResourceSummaryValue(
            IXlRow row,
            ResourceListItemModel resource,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using var cell = row.CreateCell();
            // The resource summary shows the resource's Rate with the same formatting rules as the
            // other summary rows.
            cell.Value = GetRateVariantValue(
                resource.Rate,
                context);
            cell.ApplyFormatting(context.CostEstimateLineFormatting);

            if (cell.Value.IsNumeric)
            {
                cell.Formatting.NumberFormat = (
                        "#,0." + new string(
                            '0',
                            context.OptionsViewModel.DisplayRoundings.ReportRate));
            }
        }
    }
}
