/*
 * Fills the Formula column of the direct cost estimates XLSX export, one cell per call, through
 * the DevExpress XL export API. Only cost estimate lines get real data here, taken from each
 * line's Formula. Schedule items and exploded matrix item or group resource boundaries get empty
 * values, and the unit summary rows get styled empty cells. In the resource list section, this
 * column instead shows the caption "Type" and each resource's ResourceType. Each method creates
 * exactly one cell and disposes it when its using block ends, which keeps this column lined up
 * with the cells that the other managers write into the same row.
 */
using System;
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// Manager for the Formula column. Most of its methods only add a styled placeholder cell so
    /// that the row stays aligned.
    /// </summary>
    public class DirectCostEstimatesXLSXExportFormulaColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Links this manager to the Formula member of DirectCostEstimatesXLSXColumn.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Formula;
        /// <summary>
        /// Adds one sheet column and sets only its width, then disposes the column before the next
        /// one is defined.
        /// </summary>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var formulaColumn = sheet.CreateColumn())
            {
                formulaColumn.WidthInCharacters = 15.57f;
            }
        }
        /// <summary>
        /// Writes the "Formula" caption with the shared heading style.
        /// </summary>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Formula";
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }
        /// <summary>
        /// Leaves the cell blank with an empty string. The schedule-item style is still applied, so
        /// the schedule row's styling runs across this column.
        /// </summary>
        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = string.Empty;
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }
        /// <summary>
        /// Writes the line's Formula into the cell as a plain value, using the format chosen by the
        /// caller for this line.
        /// </summary>
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = costEstimateLine.Formula;
                cell.ApplyFormatting(costEstimateLineFormat);
            }
        }
        /// <summary>
        /// Opening rows of an exploded matrix item carry no formula. The empty variant keeps the
        /// cell blank while it takes the matrix open/close style.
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
        /// Group resource boundary rows are blank in this column as well, but use the group
        /// resource open/close style instead of the matrix one.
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
        /// Adds a schedule-styled empty cell so the unit summary heading row has a cell in this
        /// column.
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
        /// Adds a styled empty cell for each unit row, so that later cells in the row keep their
        /// column positions.
        /// </summary>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        /// <summary>
        /// Adds a styled empty cell under the "Resource List" heading that the Description column
        /// writes.
        /// </summary>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// In the resource list this column is reused for the resource type, so its header reads
        /// "Type", not "Formula".
        /// </summary>
        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
                cell.Value = "Type";
            }
        }

        /// <summary>
        /// Writes the resource's ResourceType into the cell, which lines up with the "Type" header
        /// from CreateResourceSummaryHeader.
        /// </summary>
        public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
                cell.Value = resource.ResourceType;
            }
        }
    }
}
