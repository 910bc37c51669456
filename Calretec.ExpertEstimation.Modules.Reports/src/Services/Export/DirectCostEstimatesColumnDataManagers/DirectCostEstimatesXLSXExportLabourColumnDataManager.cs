/*
 * Fills the Labour column of the direct cost estimates XLSX export with labour totals, one cell
 * per call, through the DevExpress XL export API. Schedule items take their total from the first
 * entry of CostScheduleItemTotals, and cost estimate lines take it from their own LabourTotal.
 * Both values are converted by GetTotalVariantValue from ColumnDataManagerBase. When the result is
 * numeric, the cell gets a thousands-separated number format whose count of decimal places comes
 * from the report-total display rounding option. All other row kinds get blank or empty styled
 * cells. Each method creates exactly one cell, which keeps this column aligned with the other
 * columns in the same row.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// Manager for the Labour column. Only schedule item rows and cost estimate line rows carry
    /// values here.
    /// </summary>
    public class DirectCostEstimatesXLSXExportLabourColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Links this manager to the Labour member of DirectCostEstimatesXLSXColumn.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Labour;
        /// <summary>
        /// Adds one sheet column and sets its width, then disposes the column before the next one
        /// is defined.
        /// </summary>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var labourColumn = sheet.CreateColumn())
            {
                labourColumn.WidthInCharacters = 8.71f;
            }
        }
        /// <summary>
        /// Writes the "Labour" caption with the shared heading style.
        /// </summary>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Labour";
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }
        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                // Reads only index 0 of CostScheduleItemTotals, so the schedule item must have at
                // least one totals entry. Any later entries are ignored in this column.
                cell.Value = GetTotalVariantValue(scheduleItem.CostScheduleItemTotals[0].LabourTotal, context);
                cell.ApplyFormatting(context.ScheduleItemFormatting);
                // The number format is applied only when the converted value is numeric, so text
                // or empty results keep whatever formatting the context style gave them.
                if (cell.Value.IsNumeric)
                {
                    // The format is set after ApplyFormatting, so this number format is the one
                    // left on the cell. For example, ReportTotal 2 builds "#,0.00", which shows
                    // 1234.5 as 1,234.50. A negative ReportTotal makes the string constructor
                    // throw.
                    cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
                }
            }
        }
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                // Converts the line's own LabourTotal through the same helper used for schedule
                // items, so both row kinds follow the same conversion rule.
                cell.Value = GetTotalVariantValue(costEstimateLine.LabourTotal, context);
                cell.ApplyFormatting(costEstimateLineFormat);
                // Applies the same numeric check and decimal-place format as the schedule item
                // row, but on top of the format passed in by the caller, not the schedule-item
                // style.
                if (cell.Value.IsNumeric)
                {
                    cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
                }
            }
        }
        /// <summary>
        /// Exploded matrix boundary rows have no labour figure, so the cell is left blank with the
        /// matrix open/close style.
        /// </summary>
        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }
        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }
        /// <summary>
        /// Group resource boundary rows are also blank here, styled with the group resource
        /// open/close formatting.
        /// </summary>
        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }
        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.Empty;
                cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Adds a schedule-styled empty cell for the unit summary heading row.
        /// </summary>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// Adds an empty heading cell for the unit summary header row.
        /// </summary>
        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Unit rows show no labour value in this column. The styled empty cell keeps the cells
        /// after it in their own columns.
        /// </summary>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        /// <summary>
        /// Adds a schedule-styled empty cell for the resource list heading row.
        /// </summary>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// Adds an empty heading cell for the resource list header row.
        /// </summary>
        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Adds a styled empty cell for each resource row, which has no labour total in this
        /// column.
        /// </summary>
        public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }
    }
}
