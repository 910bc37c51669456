using DevExpress.Export.Xl;

using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// This class provides data management for the Material column of the Excel export file
    /// </summary>
    public class DirectCostEstimatesXLSXExportMaterialColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Gets the xml export order for this column data manager
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Material;

        /// <summary>
        /// Method for creating the xml column in the export
        /// </summary>
        /// <param name="sheet">The XL Sheet</param>
        /// <param name="context">The context</param>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            // The variable name is shared with the other managers; this call creates the Material
            // column.
            using (IXlColumn numberColumn = sheet.CreateColumn())
            {
                numberColumn.WidthInCharacters = 8.71f;
            }
        }

        /// <summary>
        /// Method for creating the xml column header in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell materialHeadingCell = row.CreateCell())
            {
                materialHeadingCell.Value = "Material";
                materialHeadingCell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Method for exporting the schedule item value information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="scheduleItem">The scheduleItem report model being exported</param>
        /// <param name="context">The context</param>
        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell scheduleItemMaterialCell = row.CreateCell())
            {
                // The schedule item takes its value from the first entry of
                // CostScheduleItemTotals, so that list must not be empty or this line throws.
                // GetTotalVariantValue may return a value that is not a number, and in that case
                // no number format is applied.
                scheduleItemMaterialCell.Value = GetTotalVariantValue(scheduleItem.CostScheduleItemTotals[0].MaterialTotal, context);
                scheduleItemMaterialCell.ApplyFormatting(context.ScheduleItemFormatting);

                // The number format is applied only to numeric values, so text placeholders keep
                // the formatting they inherited.
                if (scheduleItemMaterialCell.Value.IsNumeric)
                {
                    // The number of decimal places comes from the ReportTotal rounding option. For
                    // example, a rounding of 2 builds "#,0.00", which shows 1234.5 as 1,234.50. A
                    // rounding of 0 builds "#,0.", which ends with a trailing dot.
                    scheduleItemMaterialCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
                }
            }
        }

        /// <summary>
        /// Method for exporting the cost estimate line information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="costEstimateLine">The costEstimateLine report model being exported</param>
        /// <param name="costEstimateLineFormat">The formatting for the cost estimate lines</param>
        /// <param name="context">The context</param>
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell costEstimateLineMaterialCell = row.CreateCell())
            {
                // Here the value is the line's own MaterialTotal, passed through the same
                // conversion helper that is used for schedule items.
                costEstimateLineMaterialCell.Value = GetTotalVariantValue(costEstimateLine.MaterialTotal, context);
                costEstimateLineMaterialCell.ApplyFormatting(costEstimateLineFormat);

                // This check comes after ApplyFormatting so that the number format is laid over
                // the line format instead of being replaced by it.
                if (costEstimateLineMaterialCell.Value.IsNumeric)
                {
                    costEstimateLineMaterialCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
                }
            }
        }

        /// <summary>
        /// Method for exporting the matrix item opening information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="matrixItem">The matrixItem report model being exported</param>
        /// <param name="context">The context</param>
        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            // The expanded matrix item frame rows have no material total; the cell is created only
            // for its formatting and to keep the columns aligned.
            using (IXlCell matrixItemMaterialCell = row.CreateCell())
            {
                matrixItemMaterialCell.Value = XlVariantValue.Empty;
                matrixItemMaterialCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Method for exporting the matrix item closing information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="matrixItem">The matrixItem report model being exported</param>
        /// <param name="context">The context</param>
        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell matrixItemMaterialCell = row.CreateCell())
            {
                matrixItemMaterialCell.Value = XlVariantValue.Empty;
                matrixItemMaterialCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Method for exporting the group resource opening information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="groupResource">The groupResource report model being exported</param>
        /// <param name="context">The context</param>
        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell groupResourceMaterialCell = row.CreateCell())
            {
                // Group resource frame rows are left blank in this column, but they carry the
                // group resource open/close style.
                groupResourceMaterialCell.Value = XlVariantValue.Empty;
                groupResourceMaterialCell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Method for exporting the group resource closing information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="groupResource">The groupResource report model being exported</param>
        /// <param name="context">The context</param>
        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell groupResourceMaterialCell = row.CreateCell())
            {
                groupResourceMaterialCell.Value = XlVariantValue.Empty;
                groupResourceMaterialCell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Method for creating the unit summary section headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // Summary sections show nothing in the Material column, but the cells are created so
            // the row styling stays continuous.
            using (var unitSummaryMaterial = row.CreateCell())
            {
                unitSummaryMaterial.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// Method for creating the unit summary headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="scheduleItem">The scheduleItem report model being exported</param>
        /// <param name="context">The context</param>
        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var unitSummaryMaterialLine1 = row.CreateCell())
            {
                unitSummaryMaterialLine1.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Method for exporting the unit summary value information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="unit">The unit report model being exported</param>
        /// <param name="context">The context</param>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell unitSummaryMaterialLine1Value = row.CreateCell())
            {
                // Unit summary rows get a blank cell with the estimate line style.
                unitSummaryMaterialLine1Value.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        /// <summary>
        /// Method for creating the resource summary section headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var resourceSummaryMaterial = row.CreateCell())
            {
                resourceSummaryMaterial.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// Method for creating the resource summary headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="scheduleItem">The scheduleItem report model being exported</param>
        /// <param name="context">The context</param>
        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var resourceSummaryMaterialLine1 = row.CreateCell())
            {
                resourceSummaryMaterialLine1.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Method for exporting the resource summary value information in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="resource">The resource report model being exported</param>
        /// <param name="context">The context</param>
        public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlCell resourceSummaryMaterialLine1Value = row.CreateCell())
            {
                // Resource summary rows get a blank cell with the estimate line style, to keep the
                // row width and alignment.
                resourceSummaryMaterialLine1Value.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }
    }
}
