/*
 * Writes a cost estimates report to an xlsx file with a single sheet named Report, walking the
 * report model from top to bottom. Every row is filled by the column data managers, which are
 * sorted once by Order. Export first builds the shared context (the report model plus the
 * calculation-mode summary), then creates the columns, a header row and a spacer row. For each
 * schedule item it writes the item's row, its cost estimate lines (recursing into exploded group
 * resources and matrix items), the optional resource list and unit summary sections, and a closing
 * spacer. Any exception ends the export and returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export
{
    public class DirectCostEstimatesReportXLSXExportService : IDirectCostEstimatesReportXLSXExportService
    {
        /// <summary>
        /// Height in points of the blank separator rows written after the header, after each
        /// schedule item, and after each resource or unit section.
        /// </summary>
        private const float ROW_HEIGHT_SPACER = 5.25f;

        /// <summary>
        /// Takes the report DTO and a report name and returns the factory that builds the report
        /// model.
        /// </summary>
        private readonly Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> _reportModelFactoryFactory;
        private readonly List<IDirectCostEstimatesExcelExportColumnDataManager> _columnDataManagers;

        public DirectCostEstimatesReportXLSXExportService(
            Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> reportModelFactoryFactory,
            IEnumerable<IDirectCostEstimatesExcelExportColumnDataManager> columnDataManagers)
        {
            _reportModelFactoryFactory = reportModelFactoryFactory;
            // The managers are sorted once here, so the order of the injected sequence does not
            // matter. Every row loop then calls the managers in this same order.
            _columnDataManagers = columnDataManagers.OrderBy(i => i.Order).ToList();
        }

        public bool Export(CostEstimatesReportDto dto, IDirectCostEstimatesReportOptionsViewModel optionsViewModel,
            string reportName, string fileName)
        {
            // Any exception is caught and turned into a false return. This covers building the
            // model, creating the file, and any manager call.
            try
            {
                DirectCostEstimatesReportXLSXExportContext context = CreateReportContext(dto, optionsViewModel);
                IXlExporter exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);
                // File.Create overwrites an existing file with this name. The nested usings
                // dispose the sheet, then the document, then the stream; disposing the sheet and
                // document completes the workbook output.
                using (FileStream fileStream = File.Create(fileName))
                {
                    using (IXlDocument document = exporter.CreateDocument(fileStream))
                    {
                        using (IXlSheet sheet = document.CreateSheet())
                        {
                            sheet.Name = "Report";
                            // The DevExpress exporter requires columns to be created before any
                            // row is written. The header row is then the first row on the sheet.
                            CreateColumns(sheet, context);

                            ExportColumnHeaders(sheet, context);

                            //  An empty row below the header
                            using (IXlRow row = sheet.CreateRow())
                            {
                                row.HeightInPoints = ROW_HEIGHT_SPACER;
                            }
                            foreach (CostScheduleItemReportModel scheduleItem in context.ReportModel.Items)
                            {
                                ExportScheduleItem(sheet, scheduleItem, context);
                            }
                            // Returning from inside the usings still runs all three disposals
                            // before the method exits.
                            return true;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses the model factory by the concrete type of the options view model. The overhead
        /// options type gets the overhead report name and its own Create overload. Any other type
        /// is cast to the direct options type; an unrelated implementation throws
        /// InvalidCastException, which Export catches.
        /// </summary>
        private DirectCostEstimatesReportXLSXExportContext CreateReportContext(CostEstimatesReportDto reportDto,
            IDirectCostEstimatesReportOptionsViewModel optionsViewModel)
        {
            // The report model is built before the file is created.
            CostEstimatesReportModel reportModel = optionsViewModel is OverheadCostEstimatesReportOptionsViewModel overheadOptions
                ? _reportModelFactoryFactory(reportDto, Resources.NameOverheadCostEstimatesReport).Create(overheadOptions)
                : _reportModelFactoryFactory(reportDto, Resources.NameDirectCostEstimatesReport).Create((DirectCostEstimatesReportOptionsViewModel)optionsViewModel);

            DirectCostEstimatesReportXLSXExportContext context = new DirectCostEstimatesReportXLSXExportContext(
                reportModel, optionsViewModel);

            // Quantity is checked first; a report with no estimate lines and no matrix items passes
            // both checks and so resolves to Quantity.
            if (ReportOnlyUsesSpecificCalculationMode(reportModel, CostEstimateCalculationMode.Quantity))
            {
                context.SpecificCalculationModel = CostEstimateCalculationMode.Quantity;
            }
            else if (ReportOnlyUsesSpecificCalculationMode(reportModel, CostEstimateCalculationMode.Time))
            {
                context.SpecificCalculationModel = CostEstimateCalculationMode.Time;
            }
            else
            {
                // Mixed results, for example, when one schedule item with lines uses Quantity and
                // another uses Time, or when a schedule item uses Quantity but a matrix item on
                // one of its lines uses Time.
                context.SpecificCalculationModel = CostEstimateCalculationMode.Mixed;
            }

            return context;
        }

        /// <summary>
        /// Returns true only if every schedule item that has at least one cost estimate line uses
        /// mode, and so does every matrix item on those lines. Schedule items with no lines are
        /// ignored, and All over an empty sequence is true. Only matrix items on a schedule item's
        /// own lines are compared; lines inside matrix items or group resources are not examined.
        /// Example: one item in Time whose single matrix item is also in Time gives false for
        /// Quantity and true for Time.
        /// </summary>
        private bool ReportOnlyUsesSpecificCalculationMode(CostEstimatesReportModel model,
            CostEstimateCalculationMode mode)
        {
            bool scheduleItemEvaluation = model.Items.Where(i => i.CostEstimateLines.Any()).All(i =>
                i.CostEstimateCalulationMode == mode);
            bool listItemEvaluation = model.Items.SelectMany(i => i.CostEstimateLines
                .WithoutNullElements(l => l.MatrixItem)).Select(l => l.MatrixItem)
                .All(m => m.CostEstimateCalulationMode == mode);
            return scheduleItemEvaluation && listItemEvaluation;
        }

        /// <summary>
        /// Lets each manager, in Order sequence, set up its part of the sheet's columns before any
        /// row exists.
        /// </summary>
        private void CreateColumns(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
            {
                columnDataManager.CreateColumn(sheet, context);
            }
        }

        /// <summary>
        /// A single header row, with each manager contributing its heading in Order sequence.
        /// </summary>
        private void ExportColumnHeaders(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateColumnHeader(row, context);
                }
            }
        }

        /// <summary>
        /// Rows for each schedule item come in this order: the item's own row, its cost estimate
        /// lines with any exploded children, the resource list if ShowResourceList is on, the unit
        /// summary if any unit is selected, and then a spacer. An enabled section whose source list
        /// is empty adds no rows.
        /// </summary>
        private void ExportScheduleItem(IXlSheet sheet, CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.ExportScheduleItemValue(row, scheduleItem, context);
                }
            }
            ExportCostEstimate(sheet, scheduleItem.CostEstimateLines, context);

            if (context.OptionsViewModel.ReportOptionsModel.ShowResourceList)
            {
                ExportResourceList(sheet, scheduleItem, context);
            }

            // The unit summary is on when at least one unit in UnitsToSummarise is selected. The
            // rows themselves come from scheduleItem.UnitSummaries.
            if (context.OptionsViewModel.UnitsToSummarise.Items.Any(u => u.IsSelected))
            {
                ExportUnitSummary(sheet, scheduleItem, context);
            }

            using (IXlRow row = sheet.CreateRow())
            {
                row.HeightInPoints = ROW_HEIGHT_SPACER;
            }
        }

        /// <summary>
        /// Writes a section heading row, a column header row, one row per unit summary, and then a
        /// spacer. If UnitSummaries is null or empty it writes nothing at all, so no heading
        /// appears without rows below it.
        /// </summary>
        private void ExportUnitSummary(IXlSheet sheet, CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            if (scheduleItem.UnitSummaries.IsNullOrEmpty())
            {
                return;
            }
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateUnitSummarySectionHeading(row, context);
                }
            }

            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateUnitSummaryHeader(row, scheduleItem, context);
                }
            }

            foreach (UnitSummaryReportModel unitSummary in scheduleItem.UnitSummaries)
            {
                using (IXlRow row = sheet.CreateRow())
                {
                    foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                    {
                        columnDataManager.ExportUnitSummaryValue(row, unitSummary, context);
                    }
                }
            }
            using (IXlRow row = sheet.CreateRow())
            {
                row.HeightInPoints = ROW_HEIGHT_SPACER;
            }
        }

        /// <summary>
        /// Uses the same four-part layout as the unit summary (heading, header, one row per
        /// resource, spacer), driven by ResourceList. It writes nothing when that list is null or
        /// empty.
        /// </summary>
        private void ExportResourceList(IXlSheet sheet, CostScheduleItemReportModel scheduleItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            if (scheduleItem.ResourceList.IsNullOrEmpty())
            {
                return;
            }
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateResourceSummarySectionHeading(row, context);
                }
            }

            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateResourceSummaryHeader(row, scheduleItem, context);
                }
            }

            foreach (ResourceListItemModel resource in scheduleItem.ResourceList)
            {
                using (IXlRow row = sheet.CreateRow())
                {
                    foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                    {
                        columnDataManager.ExportResourceSummaryValue(row, resource, context);
                    }
                }
            }
            using (IXlRow row = sheet.CreateRow())
            {
                row.HeightInPoints = ROW_HEIGHT_SPACER;
            }
        }

        /// <summary>
        /// A null list writes nothing. This is called for a schedule item's lines and, recursively,
        /// for the lines inside exploded group resources and matrix items, so the depth of nesting
        /// follows the model.
        /// </summary>
        private void ExportCostEstimate(IXlSheet sheet, IEnumerable<CostEstimateLineReportModel> costEstimateLines,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            if (costEstimateLines == null)
            {
                return;
            }
            foreach (CostEstimateLineReportModel costEstimateLine in costEstimateLines)
            {
                ExportCostEstimateLine(sheet, context, costEstimateLine);
            }
        }

        private void ExportCostEstimateLine(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context,
            CostEstimateLineReportModel costEstimateLine)
        {
            // Each line gets a new formatting object holding only the shared line font. A
            // highlight fill set here therefore affects only this row and never changes the
            // context's CostEstimateLineFormatting.
            var formatting = new XlCellFormatting
            {
                Font = context.CostEstimateLineFormatting.Font
            };

            if (costEstimateLine.Highlight.HasValue)
            {
                formatting.Fill = XlFill.SolidFill(
                    XlColor.FromArgb(costEstimateLine.Highlight.Value.ToArgbIntForXlColor()));
            }

            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.ExportCostEstimateLine(row, costEstimateLine, formatting, context);
                }
            }

            // A line expands in at most one way. If its group resource has a line list, that group
            // is exploded and any matrix item on the same line is skipped. A matrix item is
            // exploded only when there is no such group resource list. Child rows follow the
            // line's own row.
            if (costEstimateLine.GroupResource?.CostEstimateLines != null)
            {
                ExportExplodedGroupResource(sheet, costEstimateLine.GroupResource, context);
            }
            else if (costEstimateLine.MatrixItem?.CostEstimateLines != null)
            {
                ExportExplodedMatrixItem(sheet, costEstimateLine.MatrixItem, context);
            }
        }

        /// <summary>
        /// Places the matrix item's lines between an opening row and a closing row, and every
        /// manager fills both. The lines in between go through ExportCostEstimate, so they get the
        /// same highlighting and nested expansion as top-level lines.
        /// </summary>
        private void ExportExplodedMatrixItem(IXlSheet sheet, MatrixItemReportModel matrixItem,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateExplodedMatrixItemOpening(row, matrixItem, context);
                }
            }
            ExportCostEstimate(sheet, matrixItem.CostEstimateLines, context);

            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateExplodedMatrixItemClosing(row, matrixItem, context);
                }
            }
        }

        /// <summary>
        /// Uses the same bracketed layout as the matrix item, with the group resource opening and
        /// closing calls around the group's own lines.
        /// </summary>
        private void ExportExplodedGroupResource(IXlSheet sheet, GroupResourceReportModel groupResource,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateExplodedGroupResourceOpening(row, groupResource, context);
                }
            }
            ExportCostEstimate(sheet, groupResource.CostEstimateLines, context);

            using (IXlRow row = sheet.CreateRow())
            {
                foreach (IDirectCostEstimatesExcelExportColumnDataManager columnDataManager in _columnDataManagers)
                {
                    columnDataManager.CreateExplodedGroupResourceClosing(row, groupResource, context);
                }
            }
        }
    }
}
