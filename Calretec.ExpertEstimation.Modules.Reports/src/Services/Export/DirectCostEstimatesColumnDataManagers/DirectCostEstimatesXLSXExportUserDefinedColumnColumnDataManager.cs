/*
 * Adds the user-defined columns to a DevExpress XLSX export of direct cost estimates, one sheet
 * column for each item in the context's UserDefinedColumnsToDisplay list whose IsSelected is true.
 * Every method applies the same IsSelected filter and creates one cell per selected item, so rows
 * keep the same width as the headers and column widths. For example, with five items of which two
 * are selected, each row gets exactly two cells here. Only schedule item rows carry data, looked
 * up by column name, while every other row kind gets empty cells styled with the formatting for
 * that kind of row.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    public class DirectCostEstimatesXLSXExportUserDefinedColumnColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
    {
        /// <summary>
        /// Returns the UserDefinedColumn member of DirectCostEstimatesXLSXColumn; nothing else in
        /// this class reads it.
        /// </summary>
        public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.UserDefinedColumn;

        /// <summary>
        /// Adds one sheet column per selected item, each 12.71 characters wide, and adds none when
        /// nothing is selected.
        /// </summary>
        public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                // The using block disposes each column as soon as its width is set, before the
                // next one is created.
                using (var column = sheet.CreateColumn())
                    column.WidthInCharacters = 12.71f;
            }
        }

        /// <summary>
        /// Writes each selected column's Name as a header cell, in the same filtered order that
        /// CreateColumn used.
        /// </summary>
        public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var userDefinedColumn in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    cell.Value = userDefinedColumn.Name;
                    cell.ApplyFormatting(context.HeadingCellFormatting);
                }
            }
        }

        public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var userDefinedColumn in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    // The value is found by the column's Name, the same text written in the
                    // header, so the name is what links a header to its data.
                    cell.Value = scheduleItem.UserDefinedColumnValues[userDefinedColumn.Name];
                    cell.ApplyFormatting(context.ScheduleItemFormatting);
                }
            }
        }


        /// <summary>
        /// Unlike the other row methods, this takes its format from the costEstimateLine format
        /// argument rather than from the context, so these blank cells are styled the same way as
        /// the rest of that line's cells.
        /// </summary>
        public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(costEstimateLineFormat);
                }
            }

        }

        /// <summary>
        /// Matrix item opening rows get blank cells in MatrixItemOpenCloseFormatting; the
        /// matrixItem argument is not read.
        /// </summary>
        public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
            }
        }

        /// <summary>
        /// Closing rows use the same blank cells and formatting as opening rows.
        /// </summary>
        public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
                }
            }
        }

        /// <summary>
        /// Group resource opening rows get blank cells in GroupResourceOpenCloseFormatting; the
        /// groupResource argument is not read.
        /// </summary>
        public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
                }
            }
        }

        /// <summary>
        /// Closing rows mirror the opening rows, one blank formatted cell per selected column.
        /// </summary>
        public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                {
                    cell.Value = string.Empty;
                    cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
                }
            }
        }


        /// <summary>
        /// Unit summary rows keep the same number of cells in these columns, but the cells are only
        /// formatted and given no value: ScheduleItemFormatting for the section heading.
        /// </summary>
        public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                    cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// The unit summary header uses HeadingCellFormatting but no name, so the column titles
        /// appear only in the main header row.
        /// </summary>
        public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                    cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Each unit row gets formatted empty cells in CostEstimateLineFormatting; the unit
        /// argument is not read.
        /// </summary>
        public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                    cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }


        /// <summary>
        /// The resource summary section follows the unit summary pattern: ScheduleItemFormatting
        /// for the section heading.
        /// </summary>
        public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                    cell.ApplyFormatting(context.ScheduleItemFormatting);
            }
        }

        /// <summary>
        /// HeadingCellFormatting is applied with no value; the scheduleItem argument is not read.
        /// </summary>
        public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                    cell.ApplyFormatting(context.HeadingCellFormatting);
            }
        }

        /// <summary>
        /// Resource rows get one empty cell per selected column in CostEstimateLineFormatting; the
        /// resource argument is not read.
        /// </summary>
        public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (var _ in context.OptionsViewModel.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected))
            {
                using (var cell = row.CreateCell())
                    cell.ApplyFormatting(context.CostEstimateLineFormatting);
            }
        }
    }
}
