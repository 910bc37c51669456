/*
 * Fills the Item # column of the direct cost estimates XLSX export, one cell per call, through the
 * DevExpress XL export API. Only schedule item rows show a value here, which is the item's
 * ItemNumber. Cost estimate lines are left blank, and the opening and closing rows of exploded
 * matrix items and group resources get a fixed one-character marker, styled with the arrow
 * formatting taken from the context. The summary section rows get styled empty cells. Each method
 * creates exactly one cell and disposes it when its using block ends, so this column stays in step
 * with the cells that the other column managers add to the same row.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// Manager for the Item # column. It has the narrowest width of the columns in this document.
    /// </summary>
    public class DirectCostEstimatesXLSXExportItemNumberColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Links this manager to the ItemNumber member of DirectCostEstimatesXLSXColumn.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.ItemNumber;
        /// <summary>
        /// Adds one sheet column and sets its width. This value is smaller than the widths used for
        /// the Description, Formula and Labour columns.
        /// </summary>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var idColumn = sheet.CreateColumn())
            {
                idColumn.WidthInCharacters = 4.71f;
            }
        }
        /// <summary>
        /// Writes the "Item #" caption with the shared heading style.
        /// </summary>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Item #";
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }
        /// <summary>
        /// Writes the schedule item's ItemNumber using the schedule-item style. This is the only
        /// row kind in this column that carries data.
        /// </summary>
        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = scheduleItem.ItemNumber;
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }
        /// <summary>
        /// Cost estimate lines have no item number, so the cell is written as an empty string with
        /// the line's own format.
        /// </summary>
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = string.Empty;
                cell.ApplyFormatting(costEstimateLineFormat);
            }
        }
        /// <summary>
        /// Writes the fixed opening marker character with the matrix arrow style, not the plain
        /// open/close style used in the other columns.
        /// </summary>
        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "É";
                cell.ApplyFormatting(context.MatrixItemOpenCloseArrowFormatting);
            }
        }
        /// <summary>
        /// Writes a different fixed marker character for the closing row, which tells the closing
        /// row apart from the opening row.
        /// </summary>
        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Ç";
                cell.ApplyFormatting(context.MatrixItemOpenCloseArrowFormatting);
            }
        }
        /// <summary>
        /// Uses the same opening character as matrix items, but styles it with the group resource
        /// arrow formatting.
        /// </summary>
        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "É";
                cell.ApplyFormatting(context.GroupResourceOpenCloseArrowFormatting);
            }
        }
        /// <summary>
        /// Uses the same closing character as matrix items, styled with the group resource arrow
        /// formatting.
        /// </summary>
        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Ç";
                cell.ApplyFormatting(context.GroupResourceOpenCloseArrowFormatting);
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
        /// Adds an empty heading cell so the unit summary header row has a cell in this column.
        /// </summary>
        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Adds a styled empty cell for each unit row, so that later cells keep their column
        /// positions.
        /// </summary>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        /// <summary>
        /// Adds a styled empty cell for the resource list heading row.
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
        /// Adds a styled empty cell for each resource row, because resources have no item number.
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
