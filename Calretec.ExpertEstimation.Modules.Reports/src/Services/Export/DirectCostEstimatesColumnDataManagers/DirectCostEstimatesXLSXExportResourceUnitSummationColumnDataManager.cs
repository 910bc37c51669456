/*
 * Writes the per-unit quantity columns of the direct cost estimates spreadsheet, one column for
 * each unit ticked in UnitsToDisplay, in that list's order. Every method walks the same filtered
 * list and adds one cell per selected unit to the row it is given. As a result, the header row,
 * data rows, opening and closing rows and summary rows all get the same number of cells in the
 * same order. Quantities come from UnitTotals dictionaries keyed by unit name. They pass through
 * the base class quantity helper and use the ReportQuantity rounding.
 */
using System.Linq;
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// Implements the same column-manager contract as the subcontract manager, so the exporter can
    /// drive both the same way. It keeps no state of its own and reads everything from the context
    /// passed into each call.
    /// </summary>
    public class DirectCostEstimatesXLSXExportResourceUnitSummationColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Identifies this manager by the UnitSummary enum value; the subcontract manager reports
        /// Subcontract the same way.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.UnitSummary;

        /// <summary>
        /// Adds one fixed-width sheet column per selected unit, and the row methods below must add
        /// matching cells. With no unit selected, no column is created and the other methods add no
        /// cells either.
        /// </summary>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel item in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlColumn column = sheet.CreateColumn())
                {
                    column.WidthInCharacters = 8.71f;
                }
            }
        }

        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // The header text is the unit's Name, the same string later used as the key into
            // UnitTotals, so each header and the values under it refer to one unit.
            foreach (ItemSelectionModel item in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.Value = item.Name;
                    cell.ApplyFormatting(context.HeadingCellFormatting);
                }
            }
        }

        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            // The selection is read again on every call, so it must stay unchanged during an
            // export or this row's cells would shift against the headers.
            foreach (ItemSelectionModel item in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    // A null dictionary or a missing unit gives zero rather than a blank cell. For
                    // example, with m3 and t selected and UnitTotals holding only m3 = 12.5, the
                    // row gets 12.5, then 0.
                    if (scheduleItem.UnitTotals != null && scheduleItem.UnitTotals.ContainsKey(item.Name))
                    {
                        cell.Value = GetQuantityVariantValue(scheduleItem.UnitTotals[item.Name], context);
                    }
                    else
                    {
                        cell.Value = GetQuantityVariantValue(decimal.Zero, context);
                    }

                    cell.ApplyFormatting(context.ScheduleItemFormatting);

                    // The number format is set only when the helper returned a numeric value. Its
                    // decimal places follow ReportQuantity, so a setting of 2 builds "#,0.00" and
                    // 1234.5 shows as 1,234.50.
                    if (cell.Value.IsNumeric)
                        cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportQuantity);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup and zero fallback as the schedule item row. The formatting comes
        /// from the caller through costEstimateLineFormat instead of the context.
        /// </summary>
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel item in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    if (costEstimateLine.UnitTotals != null && costEstimateLine.UnitTotals.ContainsKey(item.Name))
                    {
                        cell.Value = GetQuantityVariantValue(costEstimateLine.UnitTotals[item.Name], context);
                    }
                    else
                    {
                        cell.Value = GetQuantityVariantValue(decimal.Zero, context);
                    }

                    cell.ApplyFormatting(costEstimateLineFormat);

                    if (cell.Value.IsNumeric)
                        cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportQuantity);
                }
            }
        }

        /// <summary>
        /// Opening and closing rows of an exploded matrix item only need styled blank cells under
        /// each unit column, so each cell gets an empty string and the matrix open/close
        /// formatting.
        /// </summary>
        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
            }
        }

        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
            }
        }

        /// <summary>
        /// Group resource opening and closing rows work the same way, using the group resource
        /// open/close formatting.
        /// </summary>
        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
                }
            }
        }

        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
                }
            }
        }

        /// <summary>
        /// The unit and resource summary sections write no values in these columns. Each method
        /// only adds formatted empty cells, one per selected unit, so the row's styling runs on
        /// across the unit columns.
        /// </summary>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.ApplyFormatting(context.ScheduleItemFormatting);
                }
            }
        }

        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.ApplyFormatting(context.HeadingCellFormatting);
                }
            }
        }

        /// <summary>
        /// Summary value rows use the cost estimate line formatting, so they look like ordinary
        /// lines.
        /// </summary>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel resources in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.ApplyFormatting(context.CostEstimateLineFormatting);
                }
            }
        }

        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.ApplyFormatting(context.ScheduleItemFormatting);
                }
            }
        }

        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.ApplyFormatting(context.HeadingCellFormatting);
                }
            }
        }

        public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (ItemSelectionModel unit in context.OptionsViewModel.UnitsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (IXlCell cell = row.CreateCell())
                {
                    cell.ApplyFormatting(context.CostEstimateLineFormatting);
                }
            }
        }
    }
}
