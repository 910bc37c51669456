/*
 * Fills the Description column of the direct cost estimates XLSX export through the DevExpress
 * streaming XL export API, one cell per call. Each interface method handles one kind of row: the
 * column definition, the header row, schedule items, cost estimate lines, the opening and closing
 * rows around an exploded matrix item or group resource, and the unit and resource summary
 * sections. Every method creates exactly one cell in the row it is given and disposes it when its
 * using block ends. Because of that, the cell's column depends on how many cells were already
 * added to that row, so all the managers must be called in the same order for every row. Text
 * comes from the report models, and styles come from the shared export context, except on cost
 * estimate lines, where the caller supplies the format.
 */
using System.Collections.Generic;
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    /// <summary>
    /// Manager for the Description column. Most rows get readable text here, while the summary
    /// header and value rows only get a styled empty cell.
    /// </summary>
    public class DirectCostEstimatesXLSXExportDescriptionColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Links this manager to the Description member of DirectCostEstimatesXLSXColumn, which is
        /// the column slot it stands for.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Description;
        /// <summary>
        /// Adds one sheet column and sets only its width. The column is disposed straight away so
        /// the sheet can move on to the next column definition.
        /// </summary>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var descriptionColumn = sheet.CreateColumn())
            {
                descriptionColumn.WidthInCharacters = 28.86f;
            }
        }
        /// <summary>
        /// Writes the fixed "Description" caption using the heading style shared by all the column
        /// headers.
        /// </summary>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Description";
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }
        /// <summary>
        /// Copies the schedule item's Description into the cell unchanged, so a null or empty
        /// description gives an empty cell.
        /// </summary>
        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = scheduleItem.Description;
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }
        /// <summary>
        /// Shows the line's Name, not a description field, and uses the format passed in by the
        /// caller, so different lines can be styled differently.
        /// </summary>
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = costEstimateLine.Name;
                cell.ApplyFormatting(costEstimateLineFormat);
            }
        }
        /// <summary>
        /// Labels the first row of an exploded matrix item. With MatrixName "M1" and MatrixItemName
        /// "Slab", the cell reads "From Matrix: M1, Name: Slab".
        /// </summary>
        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = $"From Matrix: {matrixItem.MatrixName}, Name: {matrixItem.MatrixItemName}";
                cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }
        /// <summary>
        /// Writes the same text as the opening row, so the opening and closing rows of one matrix
        /// item carry matching labels.
        /// </summary>
        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = $"From Matrix: {matrixItem.MatrixName}, Name: {matrixItem.MatrixItemName}";
                cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
            }
        }
        /// <summary>
        /// Labels the start of an exploded group resource. A resource named "Crew A" gives "From
        /// resource Crew A".
        /// </summary>
        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = $"From resource { groupResource.Name }";
                cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }
        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = $"From resource { groupResource.Name }";
                cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
            }
        }

        /// <summary>
        /// Writes the "Unit Summary" caption in the schedule-item style, so the section heading
        /// looks like a schedule item row.
        /// </summary>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Unit Summary";
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// Adds an empty, heading-styled cell so the unit summary header row keeps one cell in this
        /// column.
        /// </summary>
        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Adds no value for a unit row. The styled empty cell is still needed so the cells after
        /// it stay in their own columns.
        /// </summary>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }

        /// <summary>
        /// Writes the "Resource List" caption in the schedule-item style, in the same way as the
        /// unit summary heading.
        /// </summary>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = "Resource List";
                cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// Adds an empty header cell for the resource list. Other columns supply the resource
        /// captions.
        /// </summary>
        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (var cell = row.CreateCell())
            {
                cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Adds a styled empty cell for each resource row. Resource data is shown in other columns,
        /// such as the Type value that the Formula column writes.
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
