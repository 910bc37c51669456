using DevExpress.Export.Xl;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// This class provides data management for the Number column of the Excel export file
    /// </summary>
    public class DirectCostEstimatesXLSXExportNumberColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Gets the xml export order for this column data manager
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Number;

        /// <summary>
        /// Method for creating the xml column in the export
        /// </summary>
        /// <param name="sheet">The XL Sheet</param>
        /// <param name="context">The context</param>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            // This column exists only in the Time mode. Every method in
            // this class repeats the same mode check, so the header, the values and the column
            // definition all appear or disappear together. If any one method dropped the check,
            // the cells in a row would shift out of line with the columns.
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlColumn numberColumn = sheet.CreateColumn())
                {
                    // The width is given in characters of the default font and leaves room for a
                    // formatted quantity.
                    numberColumn.WidthInCharacters = 7.43f;
                }
            }
        }

        /// <summary>
        /// Method for creating the xml column header in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // This checks the same mode as CreateColumn; both checks must stay equivalent.
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell numberHeadingCell = row.CreateCell())
                {
                    numberHeadingCell.Value = "Number";
                    numberHeadingCell.ApplyFormatting(context.HeadingCellFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell scheduleItemNumberCell = row.CreateCell())
                {
                    // Schedule items carry no quantity, so this writes an empty string rather than
                    // a number, and no number format is applied.
                    scheduleItemNumberCell.Value = string.Empty;
                    scheduleItemNumberCell.ApplyFormatting(context.ScheduleItemFormatting);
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell costEstimateLineNumberCell = row.CreateCell())
                {
                    // The quantity comes from the line's Number through GetQuantityVariantValue.
                    // When the result is not numeric, it keeps the line's own formatting.
                    costEstimateLineNumberCell.Value = GetQuantityVariantValue(costEstimateLine.Number, context);
                    costEstimateLineNumberCell.ApplyFormatting(costEstimateLineFormat);
                    if (costEstimateLineNumberCell.Value.IsNumeric)
                    {
                        // Quantities use the ReportQuantity rounding option, not ReportTotal, so
                        // they can have a different number of decimal places from the money
                        // columns. For example, a rounding of 3 gives "#,0.000".
                        costEstimateLineNumberCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportQuantity);
                    }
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
            // In the included modes, frame rows of an expanded matrix item get a blank cell here
            // so the columns stay aligned.
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell matrixItemNumberCell = row.CreateCell())
                {
                    matrixItemNumberCell.Value = XlVariantValue.Empty;
                    matrixItemNumberCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell matrixItemNumberCell = row.CreateCell())
                {
                    matrixItemNumberCell.Value = XlVariantValue.Empty;
                    matrixItemNumberCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell groupResourceNumberCell = row.CreateCell())
                {
                    groupResourceNumberCell.Value = XlVariantValue.Empty;
                    // Group resource frame rows in this column use the matrix item open/close
                    // formatting, unlike the Line # and Material columns, which use the group
                    // resource formatting.
                    groupResourceNumberCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell groupResourceNumberCell = row.CreateCell())
                {
                    groupResourceNumberCell.Value = XlVariantValue.Empty;
                    // The closing row uses the same formatting as the opening row, so the group
                    // resource block is framed the same way at both ends.
                    groupResourceNumberCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
            }
        }

        /// <summary>
        /// Method for creating the unit summary section headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                // In the quantity modes, summary section headings get a blank cell with the
                // schedule item style, so the heading band covers this column too.
                using (var unitSummaryNumber = row.CreateCell())
                {
                    unitSummaryNumber.ApplyFormatting(context.ScheduleItemFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (var unitSummaryNumberLine1 = row.CreateCell())
                {
                    unitSummaryNumberLine1.ApplyFormatting(context.HeadingCellFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (IXlCell unitSummaryNumberLine1Value = row.CreateCell())
                {
                    // Unit summary rows get a blank cell with the estimate line style, created
                    // only when this column is present.
                    unitSummaryNumberLine1Value.ApplyFormatting(context.CostEstimateLineFormatting);
                }
            }
        }

        /// <summary>
        /// Method for creating the resource summary section headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (var resourceSummaryNumber = row.CreateCell())
                {
                    resourceSummaryNumber.ApplyFormatting(context.ScheduleItemFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                using (var resourceSummaryNumberLine1 = row.CreateCell())
                {
                    resourceSummaryNumberLine1.ApplyFormatting(context.HeadingCellFormatting);
                }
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
            if (context.SpecificCalculationModel == CostEstimateCalculationMode.Time)
            {
                // Resource summary rows get a blank cell with the estimate line style, created
                // only when this column is present, so the later cells stay in line with their
                // columns.
                using (IXlCell resourceSummaryNumberLine1Value = row.CreateCell())
                {
                    resourceSummaryNumberLine1Value.ApplyFormatting(context.CostEstimateLineFormatting);
                }
            }
        }
    }
}
