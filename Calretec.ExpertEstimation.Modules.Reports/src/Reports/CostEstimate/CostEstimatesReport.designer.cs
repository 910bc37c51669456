namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate
{
    using System;
    using System.Collections.Generic;
    using DevExpress.XtraPrinting;
    using Base;
    using DevExpress.XtraReports.UI;
    using Formatters;
    using Helpers;
    using Models.ReportModels.CostEstimate;
    using System.ComponentModel;
    using System.Linq;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Modules.Reports.Extensions;
    using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
    using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
    using Calretec.ExpertEstimation.Modules.Reports.Models;
    using PaddingSide = DevExpress.XtraPrinting.PaddingSide;
    using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

    public class CostEstimatesReport : ExpertEstimationReport
    {
        private readonly CostEstimatesReportModel _reportModel;

    public CostEstimatesReport(CostEstimatesReportModel reportModel) : base(reportModel)
    {
        InitializeComponent();

        DataSource = new[]
        {
            reportModel
        };


        _reportModel = reportModel;

        if (reportModel.DisplayedUnitColumns is not null)
        {
            foreach (var col in reportModel.DisplayedUnitColumns)
            {
                AddDynamicColumn(col, static m => m.UnitTotals);
            }
        }

        if (reportModel.UserDefinedColumns is not null)
        {
            foreach (var col in reportModel.UserDefinedColumns)
            {
                AddDynamicColumn(col, static m => m.UserDefinedColumnValues);
            }
        }
    }

        private void MatrixCostEstimateLinesDetailReportBeforePrint(object sender, CancelEventArgs e)
        {
            if (CostScheduleItemsDetailReport.GetCurrentRow() is not CostScheduleItemReportModel rowModel)
            {
                return;
            }

            MatrixCostEstimateLinesDetailReport.Visible = rowModel.CostEstimateLines != null
                                                              && rowModel.CostEstimateLines.Any()
                                                              && rowModel.UsesMatrix;

            if (!MatrixCostEstimateLinesDetailReport.Visible)
            {
                return;
            }

            subMatrixCostEstimateLine.ReportSource = new CostEstimateLineSubreport(_reportModel.ReportInformation)
            {
                DataSource = rowModel.CostEstimateLines
            };

            AddDisplayUnitsColumns(subMatrixCostEstimateLine);
            AddUserDefinedColumns(subMatrixCostEstimateLine);

            ProcessDisplayingItemResourcesReport(rowModel);
            ProcessDisplayingItemUnitsReport(rowModel);
            ProcessDisplayingItemNotesReport(rowModel);

            var leadingText = $"From Matrix: {rowModel.MatrixName}, Name: {rowModel.MatrixItemName}";
            MatrixDetailCellTop.Text = leadingText;
            MatrixDetailCellBottom.Text = leadingText;

        }

        private void CostEstimateLinesDetailReportBeforePrint(object sender, CancelEventArgs e)
        {
            if (CostScheduleItemsDetailReport.GetCurrentRow() is not CostScheduleItemReportModel rowModel)
            {
                return;
            }

            CostEstimateLinesDetailReport.Visible = rowModel.CostEstimateLines != null
                                                    && rowModel.CostEstimateLines.Any()
                                                    && !rowModel.UsesMatrix;

            if (CostEstimateLinesDetailReport.Visible)
            {
                subCostEstimateLine.ReportSource = new CostEstimateLineSubreport(_reportModel.ReportInformation)
                {
                    DataSource = rowModel.CostEstimateLines
                };
            }

            AddDisplayUnitsColumns(subCostEstimateLine);
            AddUserDefinedColumns(subCostEstimateLine);

            ProcessDisplayingItemResourcesReport(rowModel);
            ProcessDisplayingItemUnitsReport(rowModel);
            ProcessDisplayingItemNotesReport(rowModel);
        }

        private void ProcessDisplayingItemUnitsReport(CostScheduleItemReportModel item)
        {
            // SET OPTIONS OF UNIT SUMMARY LINES
            var displayUnitSummaryTotals = !item.UnitSummaries.IsNullOrEmpty();

            UnitsDetailReport.Visible = displayUnitSummaryTotals;

            if (!displayUnitSummaryTotals)
            {
                return;
            }

            subCostEstimateUnits.ReportSource = new CostEstimateUnitsSubreport(_reportModel)
            {
                DataSource = new[]
{
                                 item
                             }
            };


            AddDisplayUnitsColumns(subCostEstimateUnits);
            AddUserDefinedColumns(subCostEstimateUnits);
        }

        private void ProcessDisplayingItemResourcesReport(CostScheduleItemReportModel item)
        {
            var displayResourceItem = !item.ResourceList.IsNullOrEmpty();

            ResourcesDetailReport.Visible = displayResourceItem;
            if (!displayResourceItem)
            {
                return;
            }

            subCostEstimateResources.ReportSource = new CostEstimateResourcesSubreport(_reportModel)
            {
                DataSource = new[]
                {
                                 item
                             }
            };

            AddDisplayUnitsColumns(subCostEstimateResources);
            AddUserDefinedColumns(subCostEstimateResources);
        }

        private void ProcessDisplayingItemNotesReport(CostScheduleItemReportModel item)
        {
            var displayItemNotes = !item.ItemNotes.IsNullOrEmpty();

            ItemNotesDetailReport.Visible = displayItemNotes;
            if (!displayItemNotes)
            {
                return;
            }

            subCostEstimateItemNotes.ReportSource = new CostEstimateItemNotesSubreport(_reportModel)
            {
                DataSource = new[]
                {
                                 item
                             }
            };

            AddDisplayUnitsColumns(subCostEstimateItemNotes);
            AddUserDefinedColumns(subCostEstimateItemNotes);
        }

        private void XrTable3BeforePrint(object sender, CancelEventArgs e)
        {
            CostEstimateReportScheduleItemFormatter.ApplyStyle(sender, _reportModel.Items.ToArray());
        }

        protected override void FormatCellQuantity(object sender, CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        protected override void FormatCellTotal(object sender, CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellRate(object sender, CancelEventArgs e)
        {
            base.FormatCellRate(sender, e);
        }

        private BeforePrintEventHandler DataCellOnBeforePrint(
            Func<CostScheduleItemReportModel, string> propertyValue, DetailReportBand reportBand)
        {
            return (sender, args) =>
            {
                if (reportBand.GetCurrentRow() is not CostScheduleItemReportModel model)
                {
                    return;
                }

                if (sender is not XRTableCell cell)
                {
                    return;
                }

                cell.Text = propertyValue(model);
                base.FormatCellTotal(sender, args);
            };
        }

        private void AddDynamicColumn<T>(
            string columnTitle,
            Func<CostScheduleItemReportModel, IDictionary<string, T>> lookupProperty)
        {
            AddDynamicContent(() =>
            {
                // add room for another column and keep right alignment
                var lastColumnWidth = xrTable1.GetTableCellFromEnd(0).Width;
                PageWidth += lastColumnWidth;

                // Add the header cell
                var heading = xrTable1.InsertTableCell();
                heading.Text = columnTitle;

                // Add a data cell
                var cell = xrTable3.InsertTableCell();
                cell.StylePriority.UseTextAlignment = false;
                cell.TextAlignment = TextAlignment.MiddleRight;
                cell.BeforePrint += DataCellOnBeforePrint(m =>
                {
                    return lookupProperty(m) switch
                    {
                        { } lookup when lookup.TryGetValue(columnTitle, out var value) => value.ToString(),
                        _ => string.Empty
                    };
                }, CostScheduleItemsDetailReport);
                cell.BeforePrint += FormatCellTotal;


                // Add a cell in the subreport
                xrTable5.InsertTableCell();
                xrTable6.InsertTableCell();
            });
        }

        private void AddDisplayUnitsColumns(XRSubreport report)
        {
            if (_reportModel.DisplayedUnitColumns is null)
            {
                return;
            }

            foreach (var col in _reportModel.DisplayedUnitColumns)
            {
                report.AddUnitToSubReport(col);
            }
        }

        private void AddUserDefinedColumns(XRSubreport report)
        {
            if (_reportModel.UserDefinedColumns is null)
            {
                return;
            }

            foreach (var col in _reportModel.UserDefinedColumns)
            {
                report.AddUserDefinedColumnToSubReport(col);
            }
        }

        protected override void OnAfterPrint(System.EventArgs e)
        {
            base.OnAfterPrint(e);

            this.ResizeToA4();
        }
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            CostScheduleItemsDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrPageBreak1 = new DevExpress.XtraReports.UI.XRPageBreak();
            UsePageBreaks = new DevExpress.XtraReports.UI.FormattingRule();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            cellDescriptionItemDetail = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell34 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell33 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell35 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell43 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell53 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell49 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell39 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            CostEstimateLinesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            subCostEstimateLine = new DevExpress.XtraReports.UI.XRSubreport();
            ResourcesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail6 = new DevExpress.XtraReports.UI.DetailBand();
            subCostEstimateResources = new DevExpress.XtraReports.UI.XRSubreport();
            UnitsDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            subCostEstimateUnits = new DevExpress.XtraReports.UI.XRSubreport();
            ItemNotesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            DetailItemNotes = new DevExpress.XtraReports.UI.DetailBand();
            subCostEstimateItemNotes = new DevExpress.XtraReports.UI.XRSubreport();
            MatrixCostEstimateLinesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            CostEstimateLinesDetail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable6 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell76 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell77 = new DevExpress.XtraReports.UI.XRTableCell();
            MatrixDetailCellBottom = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell81 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell82 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell83 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell84 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell85 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell86 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell87 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell88 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell89 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell90 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell91 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            subMatrixCostEstimateLine = new DevExpress.XtraReports.UI.XRSubreport();
            xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            MatrixDetailCellTop = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell65 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell66 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell67 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell68 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell69 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell70 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell71 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell72 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell73 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell74 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            ShowRateItemField = new DevExpress.XtraReports.UI.FormattingRule();
            ShowCostEstimateReportHeader = new DevExpress.XtraReports.UI.FormattingRule();
            detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            xrPanel12 = new DevExpress.XtraReports.UI.XRPanel();
            xrPanel14 = new DevExpress.XtraReports.UI.XRPanel();
            xrPanel16 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel69 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel70 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel71 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel72 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel73 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel74 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel75 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel17 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel76 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel77 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel60 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel61 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel62 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel63 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel64 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel65 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel66 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel15 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel67 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel68 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel54 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel55 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel56 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel57 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel13 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel58 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel59 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel50 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            resizeDescription = new DevExpress.XtraReports.UI.FormattingRule();
            showRateOnlyLabel = new DevExpress.XtraReports.UI.FormattingRule();
            calcRateOnlyOrTotal = new DevExpress.XtraReports.UI.CalculatedField();
            HideText = new DevExpress.XtraReports.UI.FormattingRule();
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable1 });
            PageHeader.HeightF = 100F;
            PageHeader.Controls.SetChildIndex(this.xrTable1, 0);
            // 
            // PageFooter
            // 
            PageFooter.HeightF = 75.71873F;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(CostEstimatesReportModel);
            // 
            // CostScheduleItemsDetailReport
            // 
            CostScheduleItemsDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1, CostEstimateLinesDetailReport, ResourcesDetailReport, UnitsDetailReport, ItemNotesDetailReport, MatrixCostEstimateLinesDetailReport });
            CostScheduleItemsDetailReport.DataMember = "Items";
            CostScheduleItemsDetailReport.DataSource = bindingSource1;
            CostScheduleItemsDetailReport.Dpi = 254F;
            CostScheduleItemsDetailReport.Level = 0;
            CostScheduleItemsDetailReport.Name = "CostScheduleItemsDetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPageBreak1, xrTable3 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 40F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseBackColor = false;
            // 
            // xrPageBreak1
            //             
            xrPageBreak1.Dpi = 254F;
            xrPageBreak1.FormattingRules.Add(this.UsePageBreaks);
            xrPageBreak1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPageBreak1.Name = "xrPageBreak1";
            xrPageBreak1.Visible = false;
            // 
            // UsePageBreaks
            //             
            UsePageBreaks.Condition = "[HasPreceedingPageBreak] = True";
            UsePageBreaks.DataMember = "Items";
            UsePageBreaks.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            UsePageBreaks.Name = "UsePageBreaks";
            // 
            // xrTable3
            // 
            xrTable3.Dpi = 254F;
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable3.Name = "xrTable3";
            xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow4 });
            xrTable3.SizeF = new System.Drawing.SizeF(2990F, 40F);
            xrTable3.StyleName = "GroupHeader";
            xrTable3.BeforePrint += XrTable3BeforePrint;

            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell29, xrTableCell30, cellDescriptionItemDetail, xrTableCell34, xrTableCell33, xrTableCell32, xrTableCell37, xrTableCell36, xrTableCell35, xrTableCell40, xrTableCell48, xrTableCell43, xrTableCell53, xrTableCell49, xrTableCell39, xrTableCell38 });
            xrTableRow4.Dpi = 254F;
            xrTableRow4.Name = "xrTableRow4";
            xrTableRow4.Weight = 1D;
            // 
            // xrTableCell29
            // 
            xrTableCell29.Dpi = 254F;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.Text = "[ItemNumber]";
            xrTableCell29.Weight = 0.11913357125292615D;
            // 
            // xrTableCell30
            // 
            xrTableCell30.Dpi = 254F;
            xrTableCell30.Name = "xrTableCell30";
            xrTableCell30.Text = "[LineNumber]";
            xrTableCell30.Weight = 0.11913357125292616D;
            // 
            // cellDescriptionItemDetail
            // 
            cellDescriptionItemDetail.Dpi = 254F;
            cellDescriptionItemDetail.Multiline = true;
            cellDescriptionItemDetail.Name = "cellDescriptionItemDetail";
            cellDescriptionItemDetail.Text = "[Description]";
            cellDescriptionItemDetail.Weight = 0.37906138285833146D;
            // 
            // xrTableCell34
            // 
            xrTableCell34.Dpi = 254F;
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.Formula") });
            xrTableCell34.Weight = 0.21660649268635773D;
            // 
            // xrTableCell33
            // 
            xrTableCell33.Dpi = 254F;
            xrTableCell33.Name = "xrTableCell33";
            xrTableCell33.Weight = 0.21660650370353396D;
            // 
            // xrTableCell32
            // 
            xrTableCell32.Dpi = 254F;
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.Text = "[Unit]";
            xrTableCell32.Weight = 0.10830324634317888D;
            // 
            // xrTableCell37
            // 
            xrTableCell37.Dpi = 254F;
            xrTableCell37.Name = "xrTableCell37";
            xrTableCell37.StylePriority.UseTextAlignment = false;
            xrTableCell37.Text = "[Quantity]";
            xrTableCell37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell37.Weight = 0.19494584562115716D;
            xrTableCell37.BeforePrint += FormatCellQuantity;
            // 
            // xrTableCell36
            // 
            xrTableCell36.Dpi = 254F;
            xrTableCell36.Name = "xrTableCell36";
            xrTableCell36.Weight = 0.19494585112974533D;
            // 
            // xrTableCell35
            // 
            xrTableCell35.Dpi = 254F;
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.Weight = 0.1949458469983043D;
            // 
            // xrTableCell40
            // 
            xrTableCell40.Dpi = 254F;
            xrTableCell40.Name = "xrTableCell40";
            xrTableCell40.StylePriority.UseTextAlignment = false;
            xrTableCell40.Text = "[CostScheduleItemTotals.EstimatedRate]";
            xrTableCell40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell40.Weight = 0.19494585526118652D;
            xrTableCell40.BeforePrint += FormatCellRate;
            // 
            // xrTableCell48
            // 
            xrTableCell48.Dpi = 254F;
            xrTableCell48.Name = "xrTableCell48";
            xrTableCell48.StylePriority.UseTextAlignment = false;
            xrTableCell48.Text = "[CostScheduleItemTotals.LabourTotal]";
            xrTableCell48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell48.Weight = 0.21660650576925455D;
            xrTableCell48.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell43
            // 
            xrTableCell43.Dpi = 254F;
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.StylePriority.UseTextAlignment = false;
            xrTableCell43.Text = "[CostScheduleItemTotals.MaterialTotal]";
            xrTableCell43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell43.Weight = 0.2166065057692547D;
            xrTableCell43.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell53
            // 
            xrTableCell53.Dpi = 254F;
            xrTableCell53.Name = "xrTableCell53";
            xrTableCell53.StylePriority.UseTextAlignment = false;
            xrTableCell53.Text = "[CostScheduleItemTotals.PlantTotal]";
            xrTableCell53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell53.Weight = 0.2166065019821002D;
            xrTableCell53.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell49
            // 
            xrTableCell49.Dpi = 254F;
            xrTableCell49.Name = "xrTableCell49";
            xrTableCell49.StylePriority.UseTextAlignment = false;
            xrTableCell49.Text = "[CostScheduleItemTotals.SubcontractTotal]";
            xrTableCell49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell49.Weight = 0.2166065019821002D;
            xrTableCell49.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell39
            // 
            xrTableCell39.Dpi = 254F;
            xrTableCell39.Name = "xrTableCell39";
            xrTableCell39.StylePriority.UseTextAlignment = false;
            xrTableCell39.Text = "[CostScheduleItemTotals.OtherTotal]";
            xrTableCell39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell39.Weight = 0.2166065057692546D;
            xrTableCell39.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell38
            // 
            xrTableCell38.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.calcRateOnlyOrTotal") });
            xrTableCell38.Dpi = 254F;
            xrTableCell38.Name = "xrTableCell38";
            xrTableCell38.StylePriority.UseTextAlignment = false;
            xrTableCell38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell38.Weight = 0.21660645963482925D;
            xrTableCell38.BeforePrint += FormatCellTotal;
            // 
            // CostEstimateLinesDetailReport
            // 
            CostEstimateLinesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail2 });
            CostEstimateLinesDetailReport.Dpi = 254F;
            CostEstimateLinesDetailReport.Level = 1;
            CostEstimateLinesDetailReport.Name = "CostEstimateLinesDetailReport";
            CostEstimateLinesDetailReport.BeforePrint += CostEstimateLinesDetailReportBeforePrint;
            // 
            // Detail2
            // 
            Detail2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { subCostEstimateLine });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 40F;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseBorders = false;
            // 
            // subCostEstimateLine
            // 
            subCostEstimateLine.Dpi = 254F;
            subCostEstimateLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subCostEstimateLine.Name = "subCostEstimateLine";
            subCostEstimateLine.SizeF = new System.Drawing.SizeF(2990F, 40F);
            // 
            // ResourcesDetailReport
            // 
            ResourcesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail6 });
            ResourcesDetailReport.Dpi = 254F;
            ResourcesDetailReport.Expanded = false;
            ResourcesDetailReport.Level = 2;
            ResourcesDetailReport.Name = "ResourcesDetailReport";
            ResourcesDetailReport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail6
            // 
            Detail6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { subCostEstimateResources });
            Detail6.Dpi = 254F;
            Detail6.HeightF = 80F;
            Detail6.Name = "Detail6";
            // 
            // subCostEstimateResources
            // 
            subCostEstimateResources.Dpi = 254F;
            subCostEstimateResources.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subCostEstimateResources.Name = "subCostEstimateResources";
            subCostEstimateResources.SizeF = new System.Drawing.SizeF(2990F, 40F);
            // 
            // UnitsDetailReport
            // 
            UnitsDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail3 });
            UnitsDetailReport.Dpi = 254F;
            UnitsDetailReport.Expanded = false;
            UnitsDetailReport.Level = 3;
            UnitsDetailReport.Name = "UnitsDetailReport";
            UnitsDetailReport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // ItemNotesDetailReport
            // 
            ItemNotesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { DetailItemNotes });
            ItemNotesDetailReport.Dpi = 254F;
            ItemNotesDetailReport.Expanded = false;
            ItemNotesDetailReport.Level = 4;
            ItemNotesDetailReport.Name = "ItemNotesDetailReport";
            ItemNotesDetailReport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // DetailItemNotes
            // 
            DetailItemNotes.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { subCostEstimateItemNotes });
            DetailItemNotes.Dpi = 254F;
            DetailItemNotes.HeightF = 40F;
            DetailItemNotes.Name = "DetailItemNotes";
            // 
            // subCostEstimateItemNotes
            // 
            subCostEstimateItemNotes.Dpi = 254F;
            subCostEstimateItemNotes.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subCostEstimateItemNotes.Name = "subCostEstimateItemNotes";
            subCostEstimateItemNotes.SizeF = new System.Drawing.SizeF(2990F, 40F);
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { subCostEstimateUnits });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 80F;
            Detail3.Name = "Detail3";
            // 
            // subCostEstimateUnits
            // 
            subCostEstimateUnits.Dpi = 254F;
            subCostEstimateUnits.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subCostEstimateUnits.Name = "subCostEstimateUnits";
            subCostEstimateUnits.SizeF = new System.Drawing.SizeF(2990F, 40F);
            // 
            // MatrixCostEstimateLinesDetailReport
            // 
            MatrixCostEstimateLinesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { CostEstimateLinesDetail });
            MatrixCostEstimateLinesDetailReport.Dpi = 254F;
            MatrixCostEstimateLinesDetailReport.Expanded = false;
            MatrixCostEstimateLinesDetailReport.Level = 0;
            MatrixCostEstimateLinesDetailReport.Name = "MatrixCostEstimateLinesDetailReport";
            MatrixCostEstimateLinesDetailReport.BeforePrint += MatrixCostEstimateLinesDetailReportBeforePrint;
            // 
            // CostEstimateLinesDetail
            // 
            CostEstimateLinesDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable6, subMatrixCostEstimateLine, xrTable5 });
            CostEstimateLinesDetail.Dpi = 254F;
            CostEstimateLinesDetail.HeightF = 120F;
            CostEstimateLinesDetail.Name = "CostEstimateLinesDetail";
            // 
            // xrTable6
            // 
            xrTable6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(221)))));
            xrTable6.Dpi = 254F;
            xrTable6.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            xrTable6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80F);
            xrTable6.Name = "xrTable6";
            xrTable6.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            xrTable6.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow6 });
            xrTable6.SizeF = new System.Drawing.SizeF(2990F, 40F);
            xrTable6.StylePriority.UseBackColor = false;
            xrTable6.StylePriority.UseFont = false;
            xrTable6.StylePriority.UsePadding = false;
            xrTable6.StylePriority.UseTextAlignment = false;
            xrTable6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow6
            // 
            xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell76, xrTableCell77, MatrixDetailCellBottom, xrTableCell5, xrTableCell81, xrTableCell82, xrTableCell83, xrTableCell84, xrTableCell85, xrTableCell86, xrTableCell87, xrTableCell88, xrTableCell89, xrTableCell90, xrTableCell91, xrTableCell19 });
            xrTableRow6.Dpi = 254F;
            xrTableRow6.Name = "xrTableRow6";
            xrTableRow6.Weight = 1D;
            // 
            // xrTableCell76
            // 
            xrTableCell76.Dpi = 254F;
            xrTableCell76.Font = new DevExpress.Drawing.DXFont("Wingdings", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(2)))});
            xrTableCell76.Name = "xrTableCell76";
            xrTableCell76.StylePriority.UseFont = false;
            xrTableCell76.Text = "Ç";
            xrTableCell76.Weight = 0.11913357136884307D;
            // 
            // xrTableCell77
            // 
            xrTableCell77.Dpi = 254F;
            xrTableCell77.Name = "xrTableCell77";
            xrTableCell77.Weight = 0.11913357687743124D;
            // 
            // MatrixDetailCellBottom
            // 
            MatrixDetailCellBottom.Dpi = 254F;
            MatrixDetailCellBottom.Font = new DevExpress.Drawing.DXFont("Arial", 6F);
            MatrixDetailCellBottom.Name = "MatrixDetailCellBottom";
            MatrixDetailCellBottom.StylePriority.UseFont = false;
            MatrixDetailCellBottom.Text = "From: [MatrixName], [MatrixItemName]";
            MatrixDetailCellBottom.Weight = 0.37906136671311924D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Weight = 0.2166064930057906D;
            // 
            // xrTableCell81
            // 
            xrTableCell81.Dpi = 254F;
            xrTableCell81.Name = "xrTableCell81";
            xrTableCell81.Weight = 0.2166064985828836D;
            // 
            // xrTableCell82
            // 
            xrTableCell82.Dpi = 254F;
            xrTableCell82.Name = "xrTableCell82";
            xrTableCell82.Weight = 0.10830324916389766D;
            // 
            // xrTableCell83
            // 
            xrTableCell83.Dpi = 254F;
            xrTableCell83.Name = "xrTableCell83";
            xrTableCell83.Weight = 0.1949458458821098D;
            // 
            // xrTableCell84
            // 
            xrTableCell84.Dpi = 254F;
            xrTableCell84.Name = "xrTableCell84";
            xrTableCell84.Weight = 0.19494585147749594D;
            // 
            // xrTableCell85
            // 
            xrTableCell85.Dpi = 254F;
            xrTableCell85.Name = "xrTableCell85";
            xrTableCell85.Weight = 0.1949458473460549D;
            // 
            // xrTableCell86
            // 
            xrTableCell86.Dpi = 254F;
            xrTableCell86.Name = "xrTableCell86";
            xrTableCell86.Weight = 0.19494584630300804D;
            // 
            // xrTableCell87
            // 
            xrTableCell87.Dpi = 254F;
            xrTableCell87.Name = "xrTableCell87";
            xrTableCell87.Weight = 0.21660649727973444D;
            // 
            // xrTableCell88
            // 
            xrTableCell88.Dpi = 254F;
            xrTableCell88.Name = "xrTableCell88";
            xrTableCell88.Weight = 0.2166065055426165D;
            // 
            // xrTableCell89
            // 
            xrTableCell89.Dpi = 254F;
            xrTableCell89.Name = "xrTableCell89";
            xrTableCell89.Weight = 0.21660649607473076D;
            // 
            // xrTableCell90
            // 
            xrTableCell90.Dpi = 254F;
            xrTableCell90.Name = "xrTableCell90";
            xrTableCell90.Weight = 0.21660649607473065D;
            // 
            // xrTableCell91
            // 
            xrTableCell91.Dpi = 254F;
            xrTableCell91.Name = "xrTableCell91";
            xrTableCell91.Weight = 0.21660649570192123D;
            // 
            // xrTableCell19
            // 
            xrTableCell19.Dpi = 254F;
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.Weight = 0.2166065452792147D;
            //             
            // subMatrixCostEstimateLine
            // 
            subMatrixCostEstimateLine.Dpi = 254F;
            subMatrixCostEstimateLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            subMatrixCostEstimateLine.Name = "subMatrixCostEstimateLine";
            subMatrixCostEstimateLine.SizeF = new System.Drawing.SizeF(2990F, 40F);
            // 
            // xrTable5
            // 
            xrTable5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(221)))));
            xrTable5.Dpi = 254F;
            xrTable5.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            xrTable5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable5.Name = "xrTable5";
            xrTable5.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow5 });
            xrTable5.SizeF = new System.Drawing.SizeF(2990F, 40F);
            xrTable5.StylePriority.UseBackColor = false;
            xrTable5.StylePriority.UseFont = false;
            xrTable5.StylePriority.UsePadding = false;
            xrTable5.StylePriority.UseTextAlignment = false;
            xrTable5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow5
            // 
            xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCell2, MatrixDetailCellTop, xrTableCell4, xrTableCell3, xrTableCell65, xrTableCell66, xrTableCell67, xrTableCell68, xrTableCell69, xrTableCell70, xrTableCell71, xrTableCell72, xrTableCell73, xrTableCell74, xrTableCell6 });
            xrTableRow5.Dpi = 254F;
            xrTableRow5.Name = "xrTableRow5";
            xrTableRow5.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new DevExpress.Drawing.DXFont("Wingdings", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(2)))});
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.Text = "É";
            xrTableCell1.Weight = 0.11913357125520557D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Weight = 0.11913357676379373D;
            // 
            // MatrixDetailCellTop
            // 
            MatrixDetailCellTop.Dpi = 254F;
            MatrixDetailCellTop.Font = new DevExpress.Drawing.DXFont("Arial", 6F);
            MatrixDetailCellTop.Name = "MatrixDetailCellTop";
            MatrixDetailCellTop.StylePriority.UseFont = false;
            MatrixDetailCellTop.Text = "From: [MatrixName], [MatrixItemName]";
            MatrixDetailCellTop.Weight = 0.3790613664645906D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Weight = 0.21660649433896983D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Weight = 0.21660649275236943D;
            // 
            // xrTableCell65
            // 
            xrTableCell65.Dpi = 254F;
            xrTableCell65.Name = "xrTableCell65";
            xrTableCell65.Weight = 0.10830324916348455D;
            // 
            // xrTableCell66
            // 
            xrTableCell66.Dpi = 254F;
            xrTableCell66.Name = "xrTableCell66";
            xrTableCell66.Weight = 0.19494584834928336D;
            // 
            // xrTableCell67
            // 
            xrTableCell67.Dpi = 254F;
            xrTableCell67.Name = "xrTableCell67";
            xrTableCell67.Weight = 0.19494584562799555D;
            // 
            // xrTableCell68
            // 
            xrTableCell68.Dpi = 254F;
            xrTableCell68.Name = "xrTableCell68";
            xrTableCell68.Weight = 0.19494585113658308D;
            // 
            // xrTableCell69
            // 
            xrTableCell69.Dpi = 254F;
            xrTableCell69.Name = "xrTableCell69";
            xrTableCell69.Weight = 0.19494584426735134D;
            // 
            // xrTableCell70
            // 
            xrTableCell70.Dpi = 254F;
            xrTableCell70.Name = "xrTableCell70";
            xrTableCell70.Weight = 0.21660650233208523D;
            // 
            // xrTableCell71
            // 
            xrTableCell71.Dpi = 254F;
            xrTableCell71.Name = "xrTableCell71";
            xrTableCell71.Weight = 0.21660649131490917D;
            // 
            // xrTableCell72
            // 
            xrTableCell72.Dpi = 254F;
            xrTableCell72.Name = "xrTableCell72";
            xrTableCell72.Weight = 0.21660649131490917D;
            // 
            // xrTableCell73
            // 
            xrTableCell73.Dpi = 254F;
            xrTableCell73.Name = "xrTableCell73";
            xrTableCell73.Weight = 0.21660649131490906D;
            // 
            // xrTableCell74
            // 
            xrTableCell74.Dpi = 254F;
            xrTableCell74.Name = "xrTableCell74";
            xrTableCell74.Weight = 0.21660649136111704D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Weight = 0.21660654093841009D;
            // 
            // ShowRateItemField
            // 
            ShowRateItemField.Condition = "ToStr([CostEstimateTotalRepresents]) == 'Rate'";
            ShowRateItemField.DataMember = "Items";
            ShowRateItemField.Formatting.ForeColor = System.Drawing.Color.Black;
            ShowRateItemField.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            ShowRateItemField.Name = "ShowRateItemField";
            // 
            // ShowCostEstimateReportHeader
            // 
            ShowCostEstimateReportHeader.Condition = "[ShowCostEstimate] == True";
            ShowCostEstimateReportHeader.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            ShowCostEstimateReportHeader.Name = "ShowCostEstimateReportHeader";
            // 
            // detailBand1
            // 
            detailBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel2, xrPanel5 });
            detailBand1.Dpi = 254F;
            detailBand1.HeightF = 119.9999F;
            detailBand1.Name = "detailBand1";
            // 
            // xrPanel2
            // 
            xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel6, xrPanel7, xrLabel3, xrLabel4, xrLabel11, xrLabel12, xrLabel19, xrLabel20, xrLabel21 });
            xrPanel2.Dpi = 254F;
            xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel2.Name = "xrPanel2";
            xrPanel2.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrPanel6
            // 
            xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel8, xrPanel9, xrLabel24, xrLabel25, xrLabel26, xrLabel27, xrLabel28, xrLabel29, xrLabel30 });
            xrPanel6.Dpi = 254F;
            xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel6.Name = "xrPanel6";
            xrPanel6.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrPanel8
            // 
            xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel10, xrPanel11, xrLabel33, xrLabel34, xrLabel35, xrLabel36, xrLabel37, xrLabel38, xrLabel39 });
            xrPanel8.Dpi = 254F;
            xrPanel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel8.Name = "xrPanel8";
            xrPanel8.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrPanel10
            // 
            xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel12, xrPanel13, xrLabel42, xrLabel43, xrLabel44, xrLabel45, xrLabel46, xrLabel47, xrLabel48 });
            xrPanel10.Dpi = 254F;
            xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel10.Name = "xrPanel10";
            xrPanel10.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrPanel12
            // 
            xrPanel12.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel14, xrPanel15, xrLabel51, xrLabel52, xrLabel53, xrLabel54, xrLabel55, xrLabel56, xrLabel57 });
            xrPanel12.Dpi = 254F;
            xrPanel12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel12.Name = "xrPanel12";
            xrPanel12.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrPanel14
            // 
            xrPanel14.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel16, xrPanel17, xrLabel60, xrLabel61, xrLabel62, xrLabel63, xrLabel64, xrLabel65, xrLabel66 });
            xrPanel14.Dpi = 254F;
            xrPanel14.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel14.Name = "xrPanel14";
            xrPanel14.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrPanel16
            // 
            xrPanel16.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel69, xrLabel70, xrLabel71, xrLabel72, xrLabel73, xrLabel74, xrLabel75 });
            xrPanel16.Dpi = 254F;
            xrPanel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel16.Name = "xrPanel16";
            xrPanel16.SizeF = new System.Drawing.SizeF(2560F, 39.99998F);
            // 
            // xrLabel69
            // 
            xrLabel69.Dpi = 254F;
            xrLabel69.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel69.Name = "xrLabel69";
            xrLabel69.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel69.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel69.StylePriority.UsePadding = false;
            xrLabel69.Text = "Total";
            // 
            // xrLabel70
            // 
            xrLabel70.Dpi = 254F;
            xrLabel70.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel70.Name = "xrLabel70";
            xrLabel70.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel70.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel70.StylePriority.UsePadding = false;
            xrLabel70.Text = "Line";
            // 
            // xrLabel71
            // 
            xrLabel71.Dpi = 254F;
            xrLabel71.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel71.Name = "xrLabel71";
            xrLabel71.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel71.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel71.StylePriority.UsePadding = false;
            xrLabel71.StylePriority.UseTextAlignment = false;
            xrLabel71.Text = "Quantity";
            xrLabel71.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel72
            // 
            xrLabel72.Dpi = 254F;
            xrLabel72.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel72.Name = "xrLabel72";
            xrLabel72.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel72.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel72.StylePriority.UsePadding = false;
            xrLabel72.Text = "Unit";
            // 
            // xrLabel73
            // 
            xrLabel73.Dpi = 254F;
            xrLabel73.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel73.Name = "xrLabel73";
            xrLabel73.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel73.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel73.StylePriority.UsePadding = false;
            xrLabel73.Text = "Resource";
            // 
            // xrLabel74
            // 
            xrLabel74.Dpi = 254F;
            xrLabel74.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel74.Name = "xrLabel74";
            xrLabel74.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel74.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel74.StylePriority.UsePadding = false;
            xrLabel74.Text = "Description";
            // 
            // xrLabel75
            // 
            xrLabel75.Dpi = 254F;
            xrLabel75.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel75.Name = "xrLabel75";
            xrLabel75.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel75.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel75.StylePriority.UsePadding = false;
            xrLabel75.StylePriority.UseTextAlignment = false;
            xrLabel75.Text = "Rate";
            xrLabel75.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel17
            // 
            xrPanel17.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel76, xrLabel77 });
            xrPanel17.Dpi = 254F;
            xrPanel17.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 10.00001F);
            xrPanel17.Name = "xrPanel17";
            xrPanel17.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel76
            // 
            xrLabel76.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel76.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel76.Dpi = 254F;
            xrLabel76.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel76.Name = "xrLabel76";
            xrLabel76.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel76.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel76.StylePriority.UseBorders = false;
            // 
            // xrLabel77
            // 
            xrLabel77.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel77.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel77.Dpi = 254F;
            xrLabel77.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel77.Name = "xrLabel77";
            xrLabel77.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel77.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel77.StylePriority.UseBorders = false;
            // 
            // xrLabel60
            // 
            xrLabel60.Dpi = 254F;
            xrLabel60.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel60.Name = "xrLabel60";
            xrLabel60.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel60.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel60.StylePriority.UsePadding = false;
            xrLabel60.Text = "Total";
            // 
            // xrLabel61
            // 
            xrLabel61.Dpi = 254F;
            xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel61.Name = "xrLabel61";
            xrLabel61.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel61.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel61.StylePriority.UsePadding = false;
            xrLabel61.Text = "Line";
            // 
            // xrLabel62
            // 
            xrLabel62.Dpi = 254F;
            xrLabel62.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel62.Name = "xrLabel62";
            xrLabel62.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel62.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel62.StylePriority.UsePadding = false;
            xrLabel62.StylePriority.UseTextAlignment = false;
            xrLabel62.Text = "Quantity";
            xrLabel62.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel63
            // 
            xrLabel63.Dpi = 254F;
            xrLabel63.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel63.Name = "xrLabel63";
            xrLabel63.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel63.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel63.StylePriority.UsePadding = false;
            xrLabel63.Text = "Unit";
            // 
            // xrLabel64
            // 
            xrLabel64.Dpi = 254F;
            xrLabel64.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel64.Name = "xrLabel64";
            xrLabel64.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel64.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel64.StylePriority.UsePadding = false;
            xrLabel64.Text = "Resource";
            // 
            // xrLabel65
            // 
            xrLabel65.Dpi = 254F;
            xrLabel65.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel65.Name = "xrLabel65";
            xrLabel65.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel65.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel65.StylePriority.UsePadding = false;
            xrLabel65.Text = "Description";
            // 
            // xrLabel66
            // 
            xrLabel66.Dpi = 254F;
            xrLabel66.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel66.Name = "xrLabel66";
            xrLabel66.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel66.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel66.StylePriority.UsePadding = false;
            xrLabel66.StylePriority.UseTextAlignment = false;
            xrLabel66.Text = "Rate";
            xrLabel66.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel15
            // 
            xrPanel15.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel67, xrLabel68 });
            xrPanel15.Dpi = 254F;
            xrPanel15.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 10.00001F);
            xrPanel15.Name = "xrPanel15";
            xrPanel15.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel67
            // 
            xrLabel67.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel67.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel67.Dpi = 254F;
            xrLabel67.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel67.Name = "xrLabel67";
            xrLabel67.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel67.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel67.StylePriority.UseBorders = false;
            // 
            // xrLabel68
            // 
            xrLabel68.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel68.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel68.Dpi = 254F;
            xrLabel68.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel68.Name = "xrLabel68";
            xrLabel68.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel68.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel68.StylePriority.UseBorders = false;
            // 
            // xrLabel51
            // 
            xrLabel51.Dpi = 254F;
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel51.StylePriority.UsePadding = false;
            xrLabel51.Text = "Total";
            // 
            // xrLabel52
            // 
            xrLabel52.Dpi = 254F;
            xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel52.StylePriority.UsePadding = false;
            xrLabel52.Text = "Line";
            // 
            // xrLabel53
            // 
            xrLabel53.Dpi = 254F;
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel53.StylePriority.UsePadding = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "Quantity";
            xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel54
            // 
            xrLabel54.Dpi = 254F;
            xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel54.StylePriority.UsePadding = false;
            xrLabel54.Text = "Unit";
            // 
            // xrLabel55
            // 
            xrLabel55.Dpi = 254F;
            xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel55.StylePriority.UsePadding = false;
            xrLabel55.Text = "Resource";
            // 
            // xrLabel56
            // 
            xrLabel56.Dpi = 254F;
            xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel56.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel56.StylePriority.UsePadding = false;
            xrLabel56.Text = "Description";
            // 
            // xrLabel57
            // 
            xrLabel57.Dpi = 254F;
            xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel57.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel57.StylePriority.UsePadding = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrLabel57.Text = "Rate";
            xrLabel57.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel13
            // 
            xrPanel13.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel58, xrLabel59 });
            xrPanel13.Dpi = 254F;
            xrPanel13.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 10.00001F);
            xrPanel13.Name = "xrPanel13";
            xrPanel13.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel58
            // 
            xrLabel58.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel58.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel58.Dpi = 254F;
            xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel58.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel58.StylePriority.UseBorders = false;
            // 
            // xrLabel59
            // 
            xrLabel59.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel59.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel59.Dpi = 254F;
            xrLabel59.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel59.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel59.StylePriority.UseBorders = false;
            // 
            // xrLabel42
            // 
            xrLabel42.Dpi = 254F;
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel42.StylePriority.UsePadding = false;
            xrLabel42.Text = "Total";
            // 
            // xrLabel43
            // 
            xrLabel43.Dpi = 254F;
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel43.StylePriority.UsePadding = false;
            xrLabel43.Text = "Line";
            // 
            // xrLabel44
            // 
            xrLabel44.Dpi = 254F;
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "Quantity";
            xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel45
            // 
            xrLabel45.Dpi = 254F;
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel45.StylePriority.UsePadding = false;
            xrLabel45.Text = "Unit";
            // 
            // xrLabel46
            // 
            xrLabel46.Dpi = 254F;
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel46.StylePriority.UsePadding = false;
            xrLabel46.Text = "Resource";
            // 
            // xrLabel47
            // 
            xrLabel47.Dpi = 254F;
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel47.StylePriority.UsePadding = false;
            xrLabel47.Text = "Description";
            // 
            // xrLabel48
            // 
            xrLabel48.Dpi = 254F;
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel48.StylePriority.UsePadding = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.Text = "Rate";
            xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel11
            // 
            xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel49, xrLabel50 });
            xrPanel11.Dpi = 254F;
            xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 20.00001F);
            xrPanel11.Name = "xrPanel11";
            xrPanel11.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel49
            // 
            xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel49.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel49.Dpi = 254F;
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel49.StylePriority.UseBorders = false;
            // 
            // xrLabel50
            // 
            xrLabel50.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel50.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel50.Dpi = 254F;
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel50.StylePriority.UseBorders = false;
            // 
            // xrLabel33
            // 
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.Text = "Total";
            // 
            // xrLabel34
            // 
            xrLabel34.Dpi = 254F;
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel34.StylePriority.UsePadding = false;
            xrLabel34.Text = "Line";
            // 
            // xrLabel35
            // 
            xrLabel35.Dpi = 254F;
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = "Quantity";
            xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel36
            // 
            xrLabel36.Dpi = 254F;
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel36.StylePriority.UsePadding = false;
            xrLabel36.Text = "Unit";
            // 
            // xrLabel37
            // 
            xrLabel37.Dpi = 254F;
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel37.StylePriority.UsePadding = false;
            xrLabel37.Text = "Resource";
            // 
            // xrLabel38
            // 
            xrLabel38.Dpi = 254F;
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel38.StylePriority.UsePadding = false;
            xrLabel38.Text = "Description";
            // 
            // xrLabel39
            // 
            xrLabel39.Dpi = 254F;
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Rate";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel9
            // 
            xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel40, xrLabel41 });
            xrPanel9.Dpi = 254F;
            xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 20.00001F);
            xrPanel9.Name = "xrPanel9";
            xrPanel9.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel40
            // 
            xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel40.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel40.StylePriority.UseBorders = false;
            // 
            // xrLabel41
            // 
            xrLabel41.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel41.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel41.Dpi = 254F;
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel41.StylePriority.UseBorders = false;
            // 
            // xrLabel24
            // 
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.Text = "Total";
            // 
            // xrLabel25
            // 
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.Text = "Line";
            // 
            // xrLabel26
            // 
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Quantity";
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel27
            // 
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.Text = "Unit";
            // 
            // xrLabel28
            // 
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.Text = "Resource";
            // 
            // xrLabel29
            // 
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.Text = "Description";
            // 
            // xrLabel30
            // 
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Rate";
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel7
            // 
            xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel31, xrLabel32 });
            xrPanel7.Dpi = 254F;
            xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 40.00001F);
            xrPanel7.Name = "xrPanel7";
            xrPanel7.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel31.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel31.StylePriority.UseBorders = false;
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel32.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel32.StylePriority.UseBorders = false;
            // 
            // xrLabel3
            // 
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(2340F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.Text = "Total";
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(99.99999F, 39.99998F);
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.Text = "Line";
            // 
            // xrLabel11
            // 
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1200F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Quantity";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(100F, 39.99997F);
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.Text = "Unit";
            // 
            // xrLabel19
            // 
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(199.9998F, 39.99997F);
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.Text = "Resource";
            // 
            // xrLabel20
            // 
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(120F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(719.9999F, 39.99997F);
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.Text = "Description";
            // 
            // xrLabel21
            // 
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(139.9999F, 39.99997F);
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "Rate";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel5
            // 
            xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel22, xrLabel23 });
            xrPanel5.Dpi = 254F;
            xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(1360F, 80F);
            xrPanel5.Name = "xrPanel5";
            xrPanel5.SizeF = new System.Drawing.SizeF(1200F, 39.99997F);
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedRate") });
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(140.0001F, 37.89586F);
            xrLabel22.StylePriority.UseBorders = false;
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel23.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.EstimatedTotal") });
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(980F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(220F, 37.89589F);
            xrLabel23.StylePriority.UseBorders = false;
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 254F;
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 60F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new System.Drawing.SizeF(2990F, 40F);
            xrTable1.StyleName = "ColumnHeaders";
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell7, xrTableCell8, xrTableCell9, xrTableCell10, xrTableCell11, xrTableCell12, xrTableCell13, xrTableCell14, xrTableCell15, xrTableCell16, xrTableCell17, xrTableCell18, xrTableCell21, xrTableCell26, xrTableCell27, xrTableCell31 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Dpi = 254F;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Text = "Item #";
            xrTableCell7.Weight = 0.1419280853826321D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Text = "Line #";
            xrTableCell8.Weight = 0.14192808456728162D;
            // 
            // xrTableCell9
            // 
            xrTableCell9.Dpi = 254F;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Text = "Description";
            xrTableCell9.Weight = 0.4515893616057547D;
            // 
            // xrTableCell10
            // 
            xrTableCell10.Dpi = 254F;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Text = "Formula";
            xrTableCell10.Weight = 0.2580510620957197D;
            // 
            // xrTableCell11
            // 
            xrTableCell11.Dpi = 254F;
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Text = "Resource";
            xrTableCell11.Weight = 0.25805106012694634D;
            // 
            // xrTableCell12
            // 
            xrTableCell12.Dpi = 254F;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Text = "Unit";
            xrTableCell12.Weight = 0.12902553616865933D;
            // 
            // xrTableCell13
            // 
            xrTableCell13.Dpi = 254F;
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.Text = "Quantity";
            xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell13.Weight = 0.23224596249446486D;
            // 
            // xrTableCell14
            // 
            xrTableCell14.Dpi = 254F;
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.StylePriority.UseTextAlignment = false;
            xrTableCell14.Text = "Production";
            xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell14.Weight = 0.23224595698587677D;
            // 
            // xrTableCell15
            // 
            xrTableCell15.Dpi = 254F;
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseTextAlignment = false;
            xrTableCell15.Text = "Number";
            xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell15.Weight = 0.232245957393552D;
            // 
            // xrTableCell16
            // 
            xrTableCell16.Dpi = 254F;
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.StylePriority.UseTextAlignment = false;
            xrTableCell16.Text = "Rate";
            xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell16.Weight = 0.23224595108950002D;
            // 
            // xrTableCell17
            // 
            xrTableCell17.Dpi = 254F;
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.StylePriority.UseTextAlignment = false;
            xrTableCell17.Text = "Labour";
            xrTableCell17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell17.Weight = 0.2580510569898353D;
            // 
            // xrTableCell18
            // 
            xrTableCell18.Dpi = 254F;
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.StylePriority.UseTextAlignment = false;
            xrTableCell18.Text = "Material";
            xrTableCell18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell18.Weight = 0.2580510668337021D;
            // 
            // xrTableCell21
            // 
            xrTableCell21.Dpi = 254F;
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.StylePriority.UseTextAlignment = false;
            xrTableCell21.Text = "Plant";
            xrTableCell21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell21.Weight = 0.25805106683370216D;
            // 
            // xrTableCell26
            // 
            xrTableCell26.Dpi = 254F;
            xrTableCell26.Name = "xrTableCell26";
            xrTableCell26.StylePriority.UseTextAlignment = false;
            xrTableCell26.Text = "Subcontract";
            xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell26.Weight = 0.2580510599106796D;
            // 
            // xrTableCell27
            // 
            xrTableCell27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "ReportInformation.OtherResourceTypeTitle") });
            xrTableCell27.Dpi = 254F;
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.StylePriority.UseTextAlignment = false;
            xrTableCell27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell27.Weight = 0.2580510599106796D;
            // 
            // xrTableCell31
            // 
            xrTableCell31.Dpi = 254F;
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.StylePriority.UseTextAlignment = false;
            xrTableCell31.Text = "Total";
            xrTableCell31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell31.Weight = 0.2580510609422969D;
            // 
            // resizeDescription
            // 
            resizeDescription.Name = "resizeDescription";
            // 
            // showRateOnlyLabel
            // 
            showRateOnlyLabel.Name = "showRateOnlyLabel";
            // 
            // calcRateOnlyOrTotal
            // 
            calcRateOnlyOrTotal.DataMember = "Items";
            calcRateOnlyOrTotal.Expression = "Iif([IsRateOnly], 'Rate Only', [CostScheduleItemTotals.EstimatedTotal])";
            calcRateOnlyOrTotal.Name = "calcRateOnlyOrTotal";
            // 
            // HideText
            // 
            HideText.Condition = "[LineNumber] != 0";
            HideText.DataMember = "Items";
            HideText.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            HideText.Name = "HideText";
            // 
            // CostEstimatesReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, CostScheduleItemsDetailReport, PageHeader, PageFooter });
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { calcRateOnlyOrTotal });
            DataSource = bindingSource1;
            ExportOptions.Xls.RawDataMode = true;
            FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] { ShowCostEstimateReportHeader, ShowRateItemField, resizeDescription, showRateOnlyLabel, UsePageBreaks, HideText });
            PageWidth = 3190;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals, CellData_Number });
            Version = "24.2";
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.CostScheduleItemsDetailReport, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.DetailReportBand CostScheduleItemsDetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRSubreport subCostEstimateLine;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRPanel xrPanel6;
        private DevExpress.XtraReports.UI.XRPanel xrPanel8;
        private DevExpress.XtraReports.UI.XRPanel xrPanel10;
        private DevExpress.XtraReports.UI.XRPanel xrPanel12;
        private DevExpress.XtraReports.UI.XRPanel xrPanel14;
        private DevExpress.XtraReports.UI.XRPanel xrPanel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel69;
        private DevExpress.XtraReports.UI.XRLabel xrLabel70;
        private DevExpress.XtraReports.UI.XRLabel xrLabel71;
        private DevExpress.XtraReports.UI.XRLabel xrLabel72;
        private DevExpress.XtraReports.UI.XRLabel xrLabel73;
        private DevExpress.XtraReports.UI.XRLabel xrLabel74;
        private DevExpress.XtraReports.UI.XRLabel xrLabel75;
        private DevExpress.XtraReports.UI.XRPanel xrPanel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel76;
        private DevExpress.XtraReports.UI.XRLabel xrLabel77;
        private DevExpress.XtraReports.UI.XRLabel xrLabel60;
        private DevExpress.XtraReports.UI.XRLabel xrLabel61;
        private DevExpress.XtraReports.UI.XRLabel xrLabel62;
        private DevExpress.XtraReports.UI.XRLabel xrLabel63;
        private DevExpress.XtraReports.UI.XRLabel xrLabel64;
        private DevExpress.XtraReports.UI.XRLabel xrLabel65;
        private DevExpress.XtraReports.UI.XRLabel xrLabel66;
        private DevExpress.XtraReports.UI.XRPanel xrPanel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel67;
        private DevExpress.XtraReports.UI.XRLabel xrLabel68;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        private DevExpress.XtraReports.UI.XRLabel xrLabel54;
        private DevExpress.XtraReports.UI.XRLabel xrLabel55;
        private DevExpress.XtraReports.UI.XRLabel xrLabel56;
        private DevExpress.XtraReports.UI.XRLabel xrLabel57;
        private DevExpress.XtraReports.UI.XRPanel xrPanel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel58;
        private DevExpress.XtraReports.UI.XRLabel xrLabel59;
        private DevExpress.XtraReports.UI.XRLabel xrLabel42;
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        private DevExpress.XtraReports.UI.XRLabel xrLabel44;
        private DevExpress.XtraReports.UI.XRLabel xrLabel45;
        private DevExpress.XtraReports.UI.XRLabel xrLabel46;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        private DevExpress.XtraReports.UI.XRLabel xrLabel48;
        private DevExpress.XtraReports.UI.XRPanel xrPanel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        private DevExpress.XtraReports.UI.XRLabel xrLabel50;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        private DevExpress.XtraReports.UI.XRLabel xrLabel38;
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel40;
        private DevExpress.XtraReports.UI.XRLabel xrLabel41;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRPanel xrPanel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRPanel xrPanel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private FormattingRule ShowCostEstimateReportHeader;
        private DetailReportBand CostEstimateLinesDetailReport;
        private DetailBand Detail2;
        private DetailReportBand ResourcesDetailReport;
        private DetailBand Detail6;
        private XRSubreport subCostEstimateResources;
        private DetailReportBand UnitsDetailReport;
        private DetailBand Detail3;
        private XRSubreport subCostEstimateUnits;
        private DetailReportBand ItemNotesDetailReport;
        private DetailBand DetailItemNotes;
        private XRSubreport subCostEstimateItemNotes;
        private FormattingRule ShowRateItemField;
        private XRTable xrTable3;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell cellDescriptionItemDetail;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell39;
        private FormattingRule resizeDescription;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell49;
        private FormattingRule showRateOnlyLabel;
        private CalculatedField calcRateOnlyOrTotal;
        private DetailReportBand MatrixCostEstimateLinesDetailReport;
        private DetailBand CostEstimateLinesDetail;
        private XRTable xrTable5;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell MatrixDetailCellTop;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell72;
        private XRTableCell xrTableCell73;
        private XRTableCell xrTableCell74;
        private XRSubreport subMatrixCostEstimateLine;
        private XRTable xrTable6;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCell77;
        private XRTableCell MatrixDetailCellBottom;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell82;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell84;
        private XRTableCell xrTableCell85;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell87;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell90;
        private XRTableCell xrTableCell91;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell6;
        private FormattingRule UsePageBreaks;
        private XRPageBreak xrPageBreak1;
        private FormattingRule HideText;
    }
}
