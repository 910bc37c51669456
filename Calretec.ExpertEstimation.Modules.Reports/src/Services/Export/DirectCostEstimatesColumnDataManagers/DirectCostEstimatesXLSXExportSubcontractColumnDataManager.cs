/*
 * Writes the single Subcontract column of the direct cost estimates spreadsheet. Each method adds
 * exactly one cell to the row it is given, matching the one column CreateColumn adds, so values
 * stay under their header. Schedule item rows and cost estimate line rows show subcontract totals,
 * converted through the base class total helper and rounded by ReportTotal. Opening, closing and
 * summary rows get empty formatted cells.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    public class DirectCostEstimatesXLSXExportSubcontractColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Identifies this manager by the Subcontract enum value.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Subcontract;

        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            // Uses the same width as each unit column in the unit summation manager.
            using (IXlColumn column = sheet.CreateColumn())
            {
                column.WidthInCharacters = 8.71f;
            }
        }

        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                // The header text is fixed; unlike the unit columns, it does not depend on the
                // options.
                cell.Value = "Subcontract";
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                // Only the first entry of CostScheduleItemTotals is read, so a schedule item needs
                // at least one entry there or the index throws.
                cell.Value = GetTotalVariantValue(scheduleItem.CostScheduleItemTotals[0].SubcontractTotal, context);
                cell.ApplyFormatting(context.ScheduleItemFormatting);

                // Totals use the ReportTotal rounding rather than ReportQuantity. With ReportTotal
                // set to 2 the format is "#,0.00" and 9876.5 shows as 9,876.50. The format is
                // applied only when the helper returned a number.
                if (cell.Value.IsNumeric)
                    cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
            }

        }

        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                // Reads the line's own SubcontractTotal and styles it with the formatting the
                // caller passed in.
                cell.Value = GetTotalVariantValue(costEstimateLine.SubcontractTotal, context);
                cell.ApplyFormatting(costEstimateLineFormat);

                if (cell.Value.IsNumeric)
                    cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
            }

        }

        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                // Opening and closing rows for matrix items and group resources hold
                // XlVariantValue.Empty with the matching open/close formatting, so the column
                // shows a styled blank cell.
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }

        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }

        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // Summary section rows carry no subcontract figure. Each method adds one empty cell
            // with schedule item, heading or line formatting so the row's styling runs on across
            // this column.
            using (IXlCell cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }
    }
}
