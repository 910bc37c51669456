/*
 * Builds a wide DevExpress spread-results report from one SpreadResultsReportModel, with three
 * tables: a page-header table of column titles, a detail table repeated for each entry in the
 * model's Items list, and a totals table printed once below it. InitializeComponent lays out the
 * fixed columns first, and the constructor then reshapes that layout from the model's flags and
 * lists. Each added column widens the page and puts one new cell into each of the three tables, so
 * headers, rows and totals line up. Added detail cells get their text in BeforePrint handlers that
 * read the current item row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadResults
{
    public class SpreadResultsReport : Base.ExpertEstimationReport
    {
        /// <summary>
        /// Kept so the added columns can look up report-level totals in UnitTotals and
        /// CarbonFactorTotals after construction.
        /// </summary>
        private readonly SpreadResultsReportModel _reportModel;

        private IContainer components;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRTable tableHeader;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell17;
        private XRTableCell cellEffectiveMarkupHeader;
        private XRTable tableItemDetail;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell18;
        private XRTableCell cellEffectiveMarkupDetail;
        private XRTable tableTotal;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell49;
        private XRTableCell cellEffectiveMarkupTotal;
        private XRTableCell xrTableCellEscalationHeader;
        private XRTableCell xrTableCellEscalationItemTotal;
        private XRTableCell xrTableCellEscalationTotal;

        public SpreadResultsReport(SpreadResultsReportModel reportModel) : base(reportModel)
        {
            _reportModel = reportModel;
            // Must run before the changes below, because they edit the three tables and add to the
            // PageWidth of 4400 that it sets.
            InitializeComponent();

            // Wrapping the model in a one-element array gives the report a single record, and
            // DetailReport walks that record's "Items" member for the rows.
            DataSource = new SpreadResultsReportModel[] { reportModel };

            // The escalation column is removed from all three tables only when the flag is false.
            // This happens before any columns are added.
            if (reportModel.IsEscalationIncludedInSell == false)
                ResizeReportWithoutEscalationColumn();

            // Columns are added in this order: one per unit, then one per carbon factor, then %CV
            // last.
            foreach (string unit in reportModel.DisplayedUnitColumns)
            {
                AdUnitTotalColumn(unit, TextAlignment.MiddleRight);
            }

            foreach (IHaveIdAndName carbonFactor in reportModel.DisplayedCarbonFactorColumns)
            {
                AdCarbonTotalColumn(carbonFactor, TextAlignment.MiddleRight);
            }

            if (reportModel.ShowPercentageCvColumn == true)
                AddCvColumn();
        }

        /// <summary>
        /// The %CV detail cell shows CvPercentage in invariant culture, or an empty string when it
        /// is null. It passes false so the cell is not formatted as a total, and
        /// FormatCellPercentage is subscribed afterwards so it runs once the text is set. The
        /// totals cell gets no text, so the totals row is blank under %CV.
        /// </summary>
        private void AddCvColumn()
        {
            AdjustPageWidth();
            AddHeaderTableCell("%CV", TextAlignment.MiddleRight);
            XRControl cvCell = tableItemDetail.InsertTableCell(TextAlignment.MiddleRight, true);
            cvCell.Name = "%CV";
            cvCell.BeforePrint += DataCellOnBeforePrint(r => r.CvPercentage?.ToString(CultureInfo.InvariantCulture) ?? string.Empty, DetailReport, false);
            tableTotal.InsertTableCell(TextAlignment.MiddleRight, false).Name = "%CV";
            cvCell.BeforePrint += FormatCellPercentage;
        }

        /// <summary>
        /// The header shows the unit name, and each row's cell text comes from GetUnitTotal for
        /// that unit, formatted as a total.
        /// </summary>
        private void AdUnitTotalColumn(string columnName, TextAlignment textAlignment)
        {
            AdjustPageWidth();
            AddHeaderTableCell(columnName, textAlignment);

            var headerTableCell = tableItemDetail.InsertTableCell(TextAlignment.MiddleRight, false);
            headerTableCell.Name = columnName;
            headerTableCell.BeforePrint += DataCellOnBeforePrint(r => r.GetUnitTotal(columnName), DetailReport);

            var tableTotalsCell = tableTotal.InsertTableCell(TextAlignment.MiddleRight, false);
            tableTotalsCell.Name = columnName;
            // If the model has no report total for this unit, the totals cell stays blank and gets
            // no formatter.
            if (!_reportModel.UnitTotals.TryGetValue(columnName, out var total))
                return;

            tableTotalsCell.Text = total.ToString(CultureInfo.InvariantCulture);
            tableTotalsCell.BeforePrint += FormatCellTotal;
        }

        /// <summary>
        /// Works like the unit column, but values are looked up by the factor's Id, while the
        /// header text and cell names use its Name.
        /// </summary>
        private void AdCarbonTotalColumn(IHaveIdAndName factor, TextAlignment textAlignment)
        {
            AdjustPageWidth();
            AddHeaderTableCell(factor.Name, textAlignment);

            var headerTableCell = tableItemDetail.InsertTableCell(TextAlignment.MiddleRight, false);
            headerTableCell.Name = factor.Name;
            headerTableCell.BeforePrint += DataCellOnBeforePrint(r => r.GetFactorTotal(factor.Id), DetailReport);

            var tableTotalsCell = tableTotal.InsertTableCell(TextAlignment.MiddleRight, false);
            tableTotalsCell.Name = factor.Name;
            if (!_reportModel.CarbonFactorTotals.TryGetValue(factor.Id, out var total))
                return;

            tableTotalsCell.Text = total.ToString(CultureInfo.InvariantCulture);
            tableTotalsCell.BeforePrint += FormatCellTotal;
        }

        /// <summary>
        /// Deletes the matching escalation cell from the header, detail and totals tables, so the
        /// remaining columns stay aligned.
        /// </summary>
        private void ResizeReportWithoutEscalationColumn()
        {
            tableHeader.DeleteColumn(xrTableCellEscalationHeader);
            tableItemDetail.DeleteColumn(xrTableCellEscalationItemTotal);
            tableTotal.DeleteColumn(xrTableCellEscalationTotal);
        }

        /// <summary>
        /// Widens the page by the width of the current last header cell before a new cell is
        /// inserted. For example, a 200-wide last cell raises PageWidth from 4400 to 4600.
        /// </summary>
        private void AdjustPageWidth()
        {
            var cell = tableHeader.GetTableCellFromEnd(0);
            PageWidth += cell.Width;
        }

        private void AddHeaderTableCell(string columnName, TextAlignment textAlignment)
        {
            tableHeader.InsertTableCell(textAlignment, false).Text = columnName;
        }

        /// <summary>
        /// Returns a closure that fills a cell from the band's current row. If the sender is not a
        /// table cell, or the row is not an item model, it leaves the text unchanged. Total
        /// formatting is applied unless formatCellTotal is false.
        /// </summary>
        private BeforePrintEventHandler DataCellOnBeforePrint(Func<SpreadResultsItemReportModel, string> propertyValue, DetailReportBand reportBand, bool formatCellTotal = true)
        {
            return (sender, args) =>
            {
                if (sender is not XRTableCell tableCell)
                    return;

                if (reportBand.GetCurrentRow() is not SpreadResultsItemReportModel itemModel )
                    return;
                
                tableCell.Text = propertyValue(itemModel);
                if (formatCellTotal)
                    base.FormatCellTotal(sender, args);
            };
        }

        /// <summary>
        /// The base after-print work runs first, then the page is resized with ResizeToA4.
        /// </summary>
        protected override void OnAfterPrint(EventArgs e)
        {
            base.OnAfterPrint(e);
            ResizeToA4();
        }

        /// <summary>
        /// This override and the four below only pass the call to the base formatter and row
        /// styler.
        /// </summary>
        protected override void FormatCellQuantity(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        protected override void FormatCellTotal(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellPercentage(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellPercentage(sender, e);
        }

        protected override void FormatCellRate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellRate(sender, e);
        }

        public override void StyleRowBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.StyleRowBeforePrint(sender, e);
        }

        /// <summary>
        /// The components container owns bindingSource1, so disposing it releases the binding
        /// source.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the designer layout. Each of the three tables is 4200 wide with 17 cells, and
        /// cell weights set the relative column widths. The escalation cell is eighth in every row.
        /// Detail cells bind by expression to item fields, and each cell is formatted by the kind
        /// of value it holds. The page header prints on every page except the one with the report
        /// footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableHeader = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCellEscalationHeader = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell17 = new XRTableCell();
            this.cellEffectiveMarkupHeader = new XRTableCell();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.tableItemDetail = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell28 = new XRTableCell();
            this.xrTableCell22 = new XRTableCell();
            this.xrTableCell23 = new XRTableCell();
            this.xrTableCell29 = new XRTableCell();
            this.xrTableCell24 = new XRTableCell();
            this.xrTableCell30 = new XRTableCell();
            this.xrTableCell26 = new XRTableCell();
            this.xrTableCellEscalationItemTotal = new XRTableCell();
            this.xrTableCell25 = new XRTableCell();
            this.xrTableCell33 = new XRTableCell();
            this.xrTableCell34 = new XRTableCell();
            this.xrTableCell21 = new XRTableCell();
            this.xrTableCell31 = new XRTableCell();
            this.xrTableCell32 = new XRTableCell();
            this.xrTableCell27 = new XRTableCell();
            this.xrTableCell18 = new XRTableCell();
            this.cellEffectiveMarkupDetail = new XRTableCell();
            this.DetailReport1 = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.tableTotal = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell35 = new XRTableCell();
            this.xrTableCell36 = new XRTableCell();
            this.xrTableCell37 = new XRTableCell();
            this.xrTableCell38 = new XRTableCell();
            this.xrTableCell39 = new XRTableCell();
            this.xrTableCell40 = new XRTableCell();
            this.xrTableCell41 = new XRTableCell();
            this.xrTableCellEscalationTotal = new XRTableCell();
            this.xrTableCell42 = new XRTableCell();
            this.xrTableCell43 = new XRTableCell();
            this.xrTableCell44 = new XRTableCell();
            this.xrTableCell45 = new XRTableCell();
            this.xrTableCell46 = new XRTableCell();
            this.xrTableCell47 = new XRTableCell();
            this.xrTableCell48 = new XRTableCell();
            this.xrTableCell49 = new XRTableCell();
            this.cellEffectiveMarkupTotal = new XRTableCell();
            ((ISupportInitialize)(this.tableHeader)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.tableItemDetail)).BeginInit();
            ((ISupportInitialize)(this.tableTotal)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] { this.tableHeader });
            this.PageHeader.HeightF = 100F;
            this.PageHeader.PrintOn = PrintOnPages.NotWithReportFooter;
            this.PageHeader.Controls.SetChildIndex(this.tableHeader, 0);
            // 
            // tableHeader
            // 
            this.tableHeader.BackColor = Color.FromArgb(230, 230, 255);
            this.tableHeader.Dpi = 254F;
            this.tableHeader.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableHeader.ForeColor = Color.DarkBlue;
            this.tableHeader.LocationFloat = new PointFloat(0F, 60F);
            this.tableHeader.Name = "tableHeader";
            this.tableHeader.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableHeader.Rows.AddRange(new XRTableRow[] { this.xrTableRow1 });
            this.tableHeader.SizeF = new SizeF(4200F, 40F);
            this.tableHeader.StylePriority.UseBackColor = false;
            this.tableHeader.StylePriority.UseFont = false;
            this.tableHeader.StylePriority.UseForeColor = false;
            this.tableHeader.StylePriority.UsePadding = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell5,
            this.xrTableCell4,
            this.xrTableCell6,
            this.xrTableCell1,
            this.xrTableCell8,
            this.xrTableCell7,
            this.xrTableCell9,
            this.xrTableCellEscalationHeader,
            this.xrTableCell2,
            this.xrTableCell11,
            this.xrTableCell10,
            this.xrTableCell12,
            this.xrTableCell15,
            this.xrTableCell14,
            this.xrTableCell13,
            this.xrTableCell17,
            this.cellEffectiveMarkupHeader});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Text = "Line #";
            this.xrTableCell5.Weight = 0.09677418597578707D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Dpi = 254F;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Text = "Item #";
            this.xrTableCell4.Weight = 0.09677418597578707D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Text = "Description";
            this.xrTableCell6.Weight = 0.3870967666209484D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Text = "Unit";
            this.xrTableCell1.Weight = 0.09677418597578707D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Text = "Quantity";
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell8.Weight = 0.11166253480366982D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "Estimated Rate";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell7.Weight = 0.1935483908830743D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Dpi = 254F;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Text = "Estimated Total";
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell9.Weight = 0.19354837952417414D;
            // 
            // xrTableCellEscalationHeader
            // 
            this.xrTableCellEscalationHeader.Dpi = 254F;
            this.xrTableCellEscalationHeader.Multiline = true;
            this.xrTableCellEscalationHeader.Name = "xrTableCellEscalationHeader";
            this.xrTableCellEscalationHeader.StylePriority.UseTextAlignment = false;
            this.xrTableCellEscalationHeader.Text = "Escalation Total";
            this.xrTableCellEscalationHeader.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCellEscalationHeader.Weight = 0.19354837952417414D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Dpi = 254F;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Overhead";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell2.Weight = 0.1935483908282003D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Dpi = 254F;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Text = "Margin";
            this.xrTableCell11.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell11.Weight = 0.1935483908282001D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Dpi = 254F;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.Text = "Hidden";
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell10.Weight = 0.19354839082820047D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Dpi = 254F;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "Preadjustment";
            this.xrTableCell12.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell12.Weight = 0.1935483908282003D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.Dpi = 254F;
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Text = "Risk & Opportunity";
            this.xrTableCell15.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell15.Weight = 0.1935483832556003D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Dpi = 254F;
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "Postadjustment";
            this.xrTableCell14.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell14.Weight = 0.19354838327389157D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Dpi = 254F;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Text = "Sell Rate";
            this.xrTableCell13.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell13.Weight = 0.19354838323730894D;
            // 
            // xrTableCell17
            // 
            this.xrTableCell17.Dpi = 254F;
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.StylePriority.UseTextAlignment = false;
            this.xrTableCell17.Text = "Sell Total";
            this.xrTableCell17.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell17.Weight = 0.19354838325560034D;
            // 
            // cellEffectiveMarkupHeader
            // 
            this.cellEffectiveMarkupHeader.Dpi = 254F;
            this.cellEffectiveMarkupHeader.Name = "cellEffectiveMarkupHeader";
            this.cellEffectiveMarkupHeader.StylePriority.UseTextAlignment = false;
            this.cellEffectiveMarkupHeader.Text = "Effective Markup";
            this.cellEffectiveMarkupHeader.TextAlignment = TextAlignment.MiddleRight;
            this.cellEffectiveMarkupHeader.Weight = 0.20843675518540056D;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(SpreadResultsReportModel);
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] { this.Detail1 });
            this.DetailReport.DataMember = "Items";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] { this.tableItemDetail });
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 40F;
            this.Detail1.Name = "Detail1";
            // 
            // tableItemDetail
            // 
            this.tableItemDetail.Dpi = 254F;
            this.tableItemDetail.EvenStyleName = "RowData";
            this.tableItemDetail.Font = new DXFont("Arial", 8.25F);
            this.tableItemDetail.LocationFloat = new PointFloat(0F, 0F);
            this.tableItemDetail.Name = "tableItemDetail";
            this.tableItemDetail.OddStyleName = "RowData_OddRow";
            this.tableItemDetail.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableItemDetail.Rows.AddRange(new XRTableRow[] { this.xrTableRow2 });
            this.tableItemDetail.SizeF = new SizeF(4200F, 40F);
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell28,
            this.xrTableCell22,
            this.xrTableCell23,
            this.xrTableCell29,
            this.xrTableCell24,
            this.xrTableCell30,
            this.xrTableCell26,
            this.xrTableCellEscalationItemTotal,
            this.xrTableCell25,
            this.xrTableCell33,
            this.xrTableCell34,
            this.xrTableCell21,
            this.xrTableCell31,
            this.xrTableCell32,
            this.xrTableCell27,
            this.xrTableCell18,
            this.cellEffectiveMarkupDetail});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            this.xrTableRow2.BeforePrint += new BeforePrintEventHandler(this.StyleRowBeforePrint);
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.Dpi = 254F;
            this.xrTableCell28.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[LineNumber]") });
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.Weight = 0.08705356797188235D;
            // 
            // xrTableCell22
            // 
            this.xrTableCell22.Dpi = 254F;
            this.xrTableCell22.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[ItemNumber]") });
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.Weight = 0.08705356797188238D;
            // 
            // xrTableCell23
            // 
            this.xrTableCell23.Dpi = 254F;
            this.xrTableCell23.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Description]") });
            this.xrTableCell23.Multiline = true;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.Weight = 0.3482142741694513D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.Dpi = 254F;
            this.xrTableCell29.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Unit]") });
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.Weight = 0.08705356911284327D;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.Dpi = 254F;
            this.xrTableCell24.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Quantity]") });
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            this.xrTableCell24.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell24.Weight = 0.10044642830943015D;
            this.xrTableCell24.BeforePrint += new BeforePrintEventHandler(this.FormatCellQuantity);
            // 
            // xrTableCell30
            // 
            this.xrTableCell30.Dpi = 254F;
            this.xrTableCell30.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[EstimatedRate]") });
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            this.xrTableCell30.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell30.Weight = 0.17410714994800386D;
            this.xrTableCell30.BeforePrint += new BeforePrintEventHandler(this.FormatCellRate);
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.Dpi = 254F;
            this.xrTableCell26.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[EstimatedTotal]") });
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell26.Weight = 0.17410715108896477D;
            this.xrTableCell26.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCellEscalationItemTotal
            // 
            this.xrTableCellEscalationItemTotal.Dpi = 254F;
            this.xrTableCellEscalationItemTotal.Multiline = true;
            this.xrTableCellEscalationItemTotal.Name = "xrTableCellEscalationItemTotal";
            this.xrTableCellEscalationItemTotal.StylePriority.UseTextAlignment = false;
            this.xrTableCellEscalationItemTotal.Text = "[EscalationTotal]";
            this.xrTableCellEscalationItemTotal.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCellEscalationItemTotal.Weight = 0.17410715108896477D;
            this.xrTableCellEscalationItemTotal.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.Dpi = 254F;
            this.xrTableCell25.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[OverheadSpread]") });
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            this.xrTableCell25.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell25.Weight = 0.1741071462213547D;
            this.xrTableCell25.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.Dpi = 254F;
            this.xrTableCell33.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[MarginSpread]") });
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell33.Weight = 0.17410714622135467D;
            this.xrTableCell33.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell34
            // 
            this.xrTableCell34.Dpi = 254F;
            this.xrTableCell34.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[HiddenItemSpread]") });
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell34.Weight = 0.17410714093067653D;
            this.xrTableCell34.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.Dpi = 254F;
            this.xrTableCell21.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[PreMarginAdjustmentSpread]") });
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            this.xrTableCell21.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell21.Weight = 0.1741071409306763D;
            this.xrTableCell21.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell31
            // 
            this.xrTableCell31.Dpi = 254F;
            this.xrTableCell31.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[RiskAndOpportunitySpread]") });
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            this.xrTableCell31.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell31.Weight = 0.17410715114861575D;
            this.xrTableCell31.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell32
            // 
            this.xrTableCell32.Dpi = 254F;
            this.xrTableCell32.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[PostMarginAdjustmentSpread]") });
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            this.xrTableCell32.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell32.Weight = 0.174107146201471D;
            this.xrTableCell32.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.Dpi = 254F;
            this.xrTableCell27.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[SellRate]") });
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.StylePriority.UseTextAlignment = false;
            this.xrTableCell27.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell27.Weight = 0.1741071462412386D;
            this.xrTableCell27.BeforePrint += new BeforePrintEventHandler(this.FormatCellRate);
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.Dpi = 254F;
            this.xrTableCell18.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[SellTotal]") });
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.StylePriority.UseTextAlignment = false;
            this.xrTableCell18.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell18.Weight = 0.17410713600341532D;
            this.xrTableCell18.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // cellEffectiveMarkupDetail
            // 
            this.cellEffectiveMarkupDetail.Dpi = 254F;
            this.cellEffectiveMarkupDetail.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[EffectiveMarkup]") });
            this.cellEffectiveMarkupDetail.Name = "cellEffectiveMarkupDetail";
            this.cellEffectiveMarkupDetail.StylePriority.UseTextAlignment = false;
            this.cellEffectiveMarkupDetail.TextAlignment = TextAlignment.MiddleRight;
            this.cellEffectiveMarkupDetail.Weight = 0.18749999479089785D;
            this.cellEffectiveMarkupDetail.BeforePrint += new BeforePrintEventHandler(this.FormatCellPercentage);
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] { this.Detail2 });
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] { this.tableTotal });
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 40F;
            this.Detail2.Name = "Detail2";
            // 
            // tableTotal
            // 
            this.tableTotal.BackColor = Color.Transparent;
            this.tableTotal.Borders = BorderSide.Top;
            this.tableTotal.Dpi = 254F;
            this.tableTotal.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableTotal.ForeColor = Color.Black;
            this.tableTotal.LocationFloat = new PointFloat(0F, 0F);
            this.tableTotal.Name = "tableTotal";
            this.tableTotal.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableTotal.Rows.AddRange(new XRTableRow[] { this.xrTableRow3 });
            this.tableTotal.SizeF = new SizeF(4200F, 40F);
            this.tableTotal.StylePriority.UseBackColor = false;
            this.tableTotal.StylePriority.UseBorders = false;
            this.tableTotal.StylePriority.UseFont = false;
            this.tableTotal.StylePriority.UseForeColor = false;
            this.tableTotal.StylePriority.UsePadding = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell35,
            this.xrTableCell36,
            this.xrTableCell37,
            this.xrTableCell38,
            this.xrTableCell39,
            this.xrTableCell40,
            this.xrTableCell41,
            this.xrTableCellEscalationTotal,
            this.xrTableCell42,
            this.xrTableCell43,
            this.xrTableCell44,
            this.xrTableCell45,
            this.xrTableCell46,
            this.xrTableCell47,
            this.xrTableCell48,
            this.xrTableCell49,
            this.cellEffectiveMarkupTotal});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell35
            // 
            this.xrTableCell35.Dpi = 254F;
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.Weight = 0.08705357440352145D;
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Dpi = 254F;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.Weight = 0.08705357440352145D;
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.Dpi = 254F;
            this.xrTableCell37.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.StylePriority.UseFont = false;
            this.xrTableCell37.Text = "Total for all items";
            this.xrTableCell37.Weight = 0.34821427946012945D;
            // 
            // xrTableCell38
            // 
            this.xrTableCell38.Dpi = 254F;
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.Weight = 0.08705356929455188D;
            // 
            // xrTableCell39
            // 
            this.xrTableCell39.Dpi = 254F;
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell39.StylePriority.UseTextAlignment = false;
            this.xrTableCell39.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell39.Weight = 0.1004464307730607D;
            // 
            // xrTableCell40
            // 
            this.xrTableCell40.Dpi = 254F;
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell40.StylePriority.UseTextAlignment = false;
            this.xrTableCell40.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell40.Weight = 0.17410714730266486D;
            // 
            // xrTableCell41
            // 
            this.xrTableCell41.Dpi = 254F;
            this.xrTableCell41.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[EstimatedTotal]") });
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            this.xrTableCell41.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell41.Weight = 0.17410713594376467D;
            this.xrTableCell41.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCellEscalationTotal
            // 
            this.xrTableCellEscalationTotal.Dpi = 254F;
            this.xrTableCellEscalationTotal.Multiline = true;
            this.xrTableCellEscalationTotal.Name = "xrTableCellEscalationTotal";
            this.xrTableCellEscalationTotal.StylePriority.UseTextAlignment = false;
            this.xrTableCellEscalationTotal.Text = "[EscalationTotal]";
            this.xrTableCellEscalationTotal.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCellEscalationTotal.Weight = 0.17410713594376467D;
            this.xrTableCellEscalationTotal.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell42
            // 
            this.xrTableCell42.Dpi = 254F;
            this.xrTableCell42.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[OverheadSpread]") });
            this.xrTableCell42.Name = "xrTableCell42";
            this.xrTableCell42.StylePriority.UseTextAlignment = false;
            this.xrTableCell42.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell42.Weight = 0.17410713589366777D;
            this.xrTableCell42.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell43
            // 
            this.xrTableCell43.Dpi = 254F;
            this.xrTableCell43.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[MarginSpread]") });
            this.xrTableCell43.Name = "xrTableCell43";
            this.xrTableCell43.StylePriority.UseTextAlignment = false;
            this.xrTableCell43.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell43.Weight = 0.17410713817558943D;
            this.xrTableCell43.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell44
            // 
            this.xrTableCell44.Dpi = 254F;
            this.xrTableCell44.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[HiddenItemSpread]") });
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.StylePriority.UseTextAlignment = false;
            this.xrTableCell44.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell44.Weight = 0.17410713589366794D;
            this.xrTableCell44.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell45
            // 
            this.xrTableCell45.Dpi = 254F;
            this.xrTableCell45.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[PreMarginAdjustmentSpread]") });
            this.xrTableCell45.Name = "xrTableCell45";
            this.xrTableCell45.StylePriority.UseTextAlignment = false;
            this.xrTableCell45.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell45.Weight = 0.17410713817558965D;
            this.xrTableCell45.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell46
            // 
            this.xrTableCell46.Dpi = 254F;
            this.xrTableCell46.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[RiskAndOpportunitySpread]") });
            this.xrTableCell46.Name = "xrTableCell46";
            this.xrTableCell46.StylePriority.UseTextAlignment = false;
            this.xrTableCell46.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell46.Weight = 0.17410713967996777D;
            this.xrTableCell46.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell47
            // 
            this.xrTableCell47.Dpi = 254F;
            this.xrTableCell47.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[PostMarginAdjustmentSpread]") });
            this.xrTableCell47.Name = "xrTableCell47";
            this.xrTableCell47.StylePriority.UseTextAlignment = false;
            this.xrTableCell47.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell47.Weight = 0.1741071396966668D;
            this.xrTableCell47.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell48
            // 
            this.xrTableCell48.Dpi = 254F;
            this.xrTableCell48.Name = "xrTableCell48";
            this.xrTableCell48.StylePriority.UseTextAlignment = false;
            this.xrTableCell48.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell48.Weight = 0.17410713966326874D;
            // 
            // xrTableCell49
            // 
            this.xrTableCell49.Dpi = 254F;
            this.xrTableCell49.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[SellTotal]") });
            this.xrTableCell49.Name = "xrTableCell49";
            this.xrTableCell49.StylePriority.UseTextAlignment = false;
            this.xrTableCell49.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell49.Weight = 0.17410713967996774D;
            this.xrTableCell49.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // cellEffectiveMarkupTotal
            // 
            this.cellEffectiveMarkupTotal.Dpi = 254F;
            this.cellEffectiveMarkupTotal.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[EffectiveMarkup]") });
            this.cellEffectiveMarkupTotal.Name = "cellEffectiveMarkupTotal";
            this.cellEffectiveMarkupTotal.StylePriority.UseTextAlignment = false;
            this.cellEffectiveMarkupTotal.TextAlignment = TextAlignment.MiddleRight;
            this.cellEffectiveMarkupTotal.Weight = 0.18750003860306289D;
            this.cellEffectiveMarkupTotal.BeforePrint += new BeforePrintEventHandler(this.FormatCellPercentage);
            // 
            // SpreadResultsReport
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.PageFooter,
            this.PageHeader,
            this.DetailReport,
            this.DetailReport1});
            this.DataSource = this.bindingSource1;
            this.PageWidth = 4400;
            this.PaperKind = DXPaperKind.Custom;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            this.Version = "23.2";
            this.Controls.SetChildIndex(this.DetailReport1, 0);
            this.Controls.SetChildIndex(this.DetailReport, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((ISupportInitialize)(this.tableHeader)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.tableItemDetail)).EndInit();
            ((ISupportInitialize)(this.tableTotal)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
