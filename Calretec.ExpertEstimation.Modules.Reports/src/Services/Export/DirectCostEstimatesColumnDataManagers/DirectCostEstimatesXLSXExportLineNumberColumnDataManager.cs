using DevExpress.Export.Xl;

using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// This class provides data management for the Line # column of the Excel export file
    /// </summary>
    public class DirectCostEstimatesXLSXExportLineNumberColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Gets the xml export order for this column data manager
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.LineNumber;

        /// <summary>
        /// Method for creating the xml column in the export
        /// </summary>
        /// <param name="sheet">The XL Sheet</param>
        /// <param name="context">The context</param>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            // Each manager adds exactly one sheet column, so the column order in the sheet follows
            // the order in which the managers run, and the managers are matched to positions by
            // their Order value.
            using (IXlColumn numberColumn = sheet.CreateColumn())
            {
                // The width is measured in characters of the default font; 4.71 leaves room for a
                // short line number next to its heading.
                numberColumn.WidthInCharacters = 4.71f;
            }
        }

        /// <summary>
        /// Method for creating the xml column header in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // Every row method here creates exactly one cell, so that the cells in a row line up
            // with the columns created by CreateColumn; skipping a cell would shift every later
            // column to the left.
            using (IXlCell numberHeadingCell = row.CreateCell())
            {
                numberHeadingCell.Value = "Line #";
                numberHeadingCell.ApplyFormatting(context.HeadingCellFormatting);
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
            // Schedule item rows carry their own line number, styled with the schedule item
            // formatting so the row reads as one band.
            using (IXlCell scheduleItemLineNumberCell = row.CreateCell())
            {
                scheduleItemLineNumberCell.Value = scheduleItem.LineNumber;
                scheduleItemLineNumberCell.ApplyFormatting(context.ScheduleItemFormatting);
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
            // Estimate lines take their formatting from the caller instead of the context, so that
            // the caller can vary the style from line to line.
            using (IXlCell costEstimateLineLineNumberCell = row.CreateCell())
            {
                costEstimateLineLineNumberCell.Value = costEstimateLine.LineNumber;
                costEstimateLineLineNumberCell.ApplyFormatting(costEstimateLineFormat);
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
            // Opening and closing rows of an expanded matrix item have no line number, but they
            // still need a cell here so that the open/close formatting spans the whole row and
            // later columns stay aligned.
            using (IXlCell matrixItemLineNumberCell = row.CreateCell())
            {
                matrixItemLineNumberCell.Value = XlVariantValue.Empty;
                matrixItemLineNumberCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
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
            // The closing row mirrors the opening row so that the expanded block is framed the
            // same way at both ends.
            using (IXlCell matrixItemLineNumberCell = row.CreateCell())
            {
                matrixItemLineNumberCell.Value = XlVariantValue.Empty;
                matrixItemLineNumberCell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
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
            // Group resource rows use their own open/close formatting so they can be told apart
            // from matrix item blocks.
            using (IXlCell groupResourceLineNumberCell = row.CreateCell())
            {
                groupResourceLineNumberCell.Value = XlVariantValue.Empty;
                groupResourceLineNumberCell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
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
            using (IXlCell groupResourceLineNumberCell = row.CreateCell())
            {
                groupResourceLineNumberCell.Value = XlVariantValue.Empty;
                groupResourceLineNumberCell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Method for creating the unit summary section headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // Summary rows leave this cell without a value but still format it, so that the
            // section banding runs across the full width of the sheet.
            using (var unitSummaryNumber = row.CreateCell())
            {
                unitSummaryNumber.ApplyFormatting(context.ScheduleItemFormatting);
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
            // The header cell keeps the heading style but stays blank, because the unit summary
            // shows no line numbers.
            using (var unitSummaryNumberLine1 = row.CreateCell())
            {
                unitSummaryNumberLine1.ApplyFormatting(context.HeadingCellFormatting);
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
            // Unit summary values use the estimate line formatting, so they look like ordinary
            // detail rows.
            using (IXlCell unitSummaryNumberLine1Value = row.CreateCell())
            {
                unitSummaryNumberLine1Value.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        /// <summary>
        /// Method for creating the resource summary section headings in the export
        /// </summary>
        /// <param name="row">The XL Sheet row</param>
        /// <param name="context">The context</param>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            // The resource summary section heading is an empty cell with the schedule item style,
            // following the same pattern as the unit summary.
            using (var resourceSummaryNumber = row.CreateCell())
            {
                resourceSummaryNumber.ApplyFormatting(context.ScheduleItemFormatting);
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
            using (var resourceSummaryNumberLine1 = row.CreateCell())
            {
                resourceSummaryNumberLine1.ApplyFormatting(context.HeadingCellFormatting);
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
            // The resource value cell stays blank; it exists only to keep the formatting and the
            // column alignment intact.
            using (IXlCell resourceSummaryNumberLine1Value = row.CreateCell())
            {
                resourceSummaryNumberLine1Value.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }
    }
}
