using System.Drawing;

using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubmissionSchedule
{
    partial class SubmissionScheduleReport
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubmissionScheduleReport));
            this.SubmissionScheduleItemsReport = new DetailReportBand();
            this.SubmissionScheduleItemsDetailReport = new DetailBand();
            this.xrPageBreak1 = new XRPageBreak();
            this.tableItemDetail = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
            this.xrTableCell17 = new XRTableCell();
            this.xrTableCell18 = new XRTableCell();
            this.xrTableCell19 = new XRTableCell();
            this.xrTableCell20 = new XRTableCell();
            this.xrTableCell21 = new XRTableCell();
            this.xrTableCell22 = new XRTableCell();
            this.xrTableCell23 = new XRTableCell();
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.ReportFooter = new ReportFooterBand();
            this.xrTable1 = new XRTable();
            this.xrTableRow8 = new XRTableRow();
            this.xrTableCell36 = new XRTableCell();
            this.tableTendererSignature = new XRTable();
            this.xrTableRow14 = new XRTableRow();
            this.xrTableCell24 = new XRTableCell();
            this.xrTableCell48 = new XRTableCell();
            this.xrTableRow17 = new XRTableRow();
            this.xrTableCell60 = new XRTableCell();
            this.xrTableCell85 = new XRTableCell();
            this.xrTableRow19 = new XRTableRow();
            this.xrTableCell92 = new XRTableCell();
            this.xrTableCell93 = new XRTableCell();
            this.xrTableRow18 = new XRTableRow();
            this.xrTableCell94 = new XRTableCell();
            this.xrTableCell95 = new XRTableCell();
            this.xrTableRow16 = new XRTableRow();
            this.xrTableCell96 = new XRTableCell();
            this.xrTableCell97 = new XRTableCell();
            this.xrTableCell87 = new XRTableCell();
            this.tableWitnessSignature = new XRTable();
            this.xrTableRow15 = new XRTableRow();
            this.xrTableCell86 = new XRTableCell();
            this.xrTableCell98 = new XRTableCell();
            this.xrTableRow20 = new XRTableRow();
            this.xrTableCell99 = new XRTableCell();
            this.xrTableCell100 = new XRTableCell();
            this.xrTableRow21 = new XRTableRow();
            this.xrTableCell101 = new XRTableCell();
            this.xrTableCell102 = new XRTableCell();
            this.xrTableRow22 = new XRTableRow();
            this.xrTableCell103 = new XRTableCell();
            this.xrTableCell104 = new XRTableCell();
            this.xrTableRow23 = new XRTableRow();
            this.xrTableCell105 = new XRTableCell();
            this.xrTableCell106 = new XRTableCell();
            this.rtfTermsAndConditions = new XRRichText();
            this.TotalsSummaryReport = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.tableTaxTotalsWithSellIncTax = new XRTable();
            this.xrTableRow7 = new XRTableRow();
            this.xrTableCell73 = new XRTableCell();
            this.xrTableCell74 = new XRTableCell();
            this.xrTableCell75 = new XRTableCell();
            this.xrTableCell76 = new XRTableCell();
            this.xrTableCell77 = new XRTableCell();
            this.xrTableCell78 = new XRTableCell();
            this.xrTableCell79 = new XRTableCell();
            this.xrTableCell80 = new XRTableCell();
            this.xrTableCell81 = new XRTableCell();
            this.xrTableCell82 = new XRTableCell();
            this.xrTableCell83 = new XRTableCell();
            this.xrTableRow9 = new XRTableRow();
            this.xrTableCell88 = new XRTableCell();
            this.xrTableCell89 = new XRTableCell();
            this.xrTableCell90 = new XRTableCell();
            this.xrTableCell91 = new XRTableCell();
            this.xrTableCell107 = new XRTableCell();
            this.xrTableCell108 = new XRTableCell();
            this.xrTableCell109 = new XRTableCell();
            this.xrTableCell110 = new XRTableCell();
            this.xrTableCell111 = new XRTableCell();
            this.xrTableCell112 = new XRTableCell();
            this.xrTableCell113 = new XRTableCell();
            this.tableTotal = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell25 = new XRTableCell();
            this.xrTableCell26 = new XRTableCell();
            this.xrTableCell27 = new XRTableCell();
            this.xrTableCell28 = new XRTableCell();
            this.xrTableCell29 = new XRTableCell();
            this.xrTableCell30 = new XRTableCell();
            this.xrTableCell31 = new XRTableCell();
            this.xrTableCell32 = new XRTableCell();
            this.xrTableCell33 = new XRTableCell();
            this.xrTableCell34 = new XRTableCell();
            this.xrTableCell35 = new XRTableCell();
            this.tableTaxTotals = new XRTable();
            this.xrTableRow10 = new XRTableRow();
            this.xrTableCell115 = new XRTableCell();
            this.xrTableCell116 = new XRTableCell();
            this.xrTableCell117 = new XRTableCell();
            this.xrTableCell118 = new XRTableCell();
            this.xrTableCell119 = new XRTableCell();
            this.xrTableCell120 = new XRTableCell();
            this.xrTableCell121 = new XRTableCell();
            this.xrTableCell122 = new XRTableCell();
            this.xrTableCell123 = new XRTableCell();
            this.xrTableCell124 = new XRTableCell();
            this.xrTableCell125 = new XRTableCell();
            this.xrTableRow5 = new XRTableRow();
            this.xrTableCell49 = new XRTableCell();
            this.xrTableCell50 = new XRTableCell();
            this.xrTableCell51 = new XRTableCell();
            this.xrTableCell52 = new XRTableCell();
            this.xrTableCell53 = new XRTableCell();
            this.xrTableCell54 = new XRTableCell();
            this.xrTableCell55 = new XRTableCell();
            this.xrTableCell56 = new XRTableCell();
            this.xrTableCell57 = new XRTableCell();
            this.xrTableCell58 = new XRTableCell();
            this.xrTableCell59 = new XRTableCell();
            this.xrTableRow6 = new XRTableRow();
            this.xrTableCell61 = new XRTableCell();
            this.xrTableCell62 = new XRTableCell();
            this.xrTableCell63 = new XRTableCell();
            this.xrTableCell64 = new XRTableCell();
            this.xrTableCell65 = new XRTableCell();
            this.xrTableCell66 = new XRTableCell();
            this.xrTableCell67 = new XRTableCell();
            this.xrTableCell68 = new XRTableCell();
            this.xrTableCell69 = new XRTableCell();
            this.xrTableCell70 = new XRTableCell();
            this.xrTableCell71 = new XRTableCell();
            this.DetailReport1 = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.tableExcludeTax = new XRTable();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCell37 = new XRTableCell();
            this.xrTableCell38 = new XRTableCell();
            this.xrTableCell39 = new XRTableCell();
            this.xrTableCell40 = new XRTableCell();
            this.xrTableCell41 = new XRTableCell();
            this.xrTableCell42 = new XRTableCell();
            this.xrTableCell43 = new XRTableCell();
            this.xrTableCell44 = new XRTableCell();
            this.xrTableCell45 = new XRTableCell();
            this.xrTableCell46 = new XRTableCell();
            this.xrTableCell47 = new XRTableCell();
            this.tableHeaders = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.PageHeader1 = new PageHeaderBand();
            this.calcTotalForProjectInclTax = new CalculatedField();
            this.calcTotalForProjectExclTax = new CalculatedField();
            this.calcAmount = new CalculatedField();
            this.calcUnitRate = new CalculatedField();
            this.calculatedField1 = new CalculatedField();
            this.AmountHeader = new CalculatedField();
            this.UnitRateHeader = new CalculatedField();
            this.LabourHeader = new CalculatedField();
            this.MaterialHeader = new CalculatedField();
            this.PlantHeader = new CalculatedField();
            this.SubcontractHeader = new CalculatedField();
            this.OtherHeader = new CalculatedField();
            this.TotalForProject = new CalculatedField();
            ((System.ComponentModel.ISupportInitialize)(this.tableItemDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTendererSignature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableWitnessSignature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtfTermsAndConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTaxTotalsWithSellIncTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTaxTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableExcludeTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = Color.Transparent;
            this.Detail.BorderWidth = 2F;
            this.Detail.StylePriority.UseBackColor = false;
            this.Detail.StylePriority.UseBorders = false;
            this.Detail.StylePriority.UseBorderWidth = false;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
            this.tableHeaders});
            this.PageHeader.HeightF = 100F;
            this.PageHeader.PrintOn = PrintOnPages.NotWithReportFooter;
            this.PageHeader.StylePriority.UseBackColor = false;
            this.PageHeader.StylePriority.UseBorders = false;
            this.PageHeader.StylePriority.UseBorderWidth = false;
            this.PageHeader.Controls.SetChildIndex(this.tableHeaders, 0);
            // 
            // SubmissionScheduleItemsReport
            // 
            this.SubmissionScheduleItemsReport.Bands.AddRange(new Band[] {
            this.SubmissionScheduleItemsDetailReport});
            this.SubmissionScheduleItemsReport.DataMember = "Items";
            this.SubmissionScheduleItemsReport.DataSource = this.bindingSource2;
            this.SubmissionScheduleItemsReport.Dpi = 254F;
            this.SubmissionScheduleItemsReport.Level = 0;
            this.SubmissionScheduleItemsReport.Name = "SubmissionScheduleItemsReport";
            // 
            // SubmissionScheduleItemsDetailReport
            // 
            this.SubmissionScheduleItemsDetailReport.Controls.AddRange(new XRControl[] {
            this.xrPageBreak1,
            this.tableItemDetail});
            this.SubmissionScheduleItemsDetailReport.Dpi = 254F;
            this.SubmissionScheduleItemsDetailReport.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Font.Name", "Iif([IsTextOnly] = True, 'Arial', ?)"),
            new ExpressionBinding("BeforePrint", "Font.Size", "Iif([IsTextOnly] = True, 8.25, ?)"),
            new ExpressionBinding("BeforePrint", "Font.Bold", "Iif([IsTextOnly] = True, True, ?)")});
            this.SubmissionScheduleItemsDetailReport.HeightF = 40F;
            this.SubmissionScheduleItemsDetailReport.Name = "SubmissionScheduleItemsDetailReport";
            // 
            // xrPageBreak1
            // 
            this.xrPageBreak1.Dpi = 254F;
            this.xrPageBreak1.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([HasPreceedingPageBreak] = True, True, ?)")});
            this.xrPageBreak1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPageBreak1.Name = "xrPageBreak1";
            this.xrPageBreak1.Visible = false;
            // 
            // tableItemDetail
            // 
            this.tableItemDetail.BackColor = Color.Transparent;
            this.tableItemDetail.Dpi = 254F;
            this.tableItemDetail.EvenStyleName = "RowData";
            this.tableItemDetail.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Font.Bold", "Iif([IsTextOnly] = True, True, ?)")});
            this.tableItemDetail.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableItemDetail.ForeColor = Color.Black;
            this.tableItemDetail.LocationFloat = new PointFloat(0F, 0F);
            this.tableItemDetail.Name = "tableItemDetail";
            this.tableItemDetail.OddStyleName = "RowData_OddRow";
            this.tableItemDetail.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableItemDetail.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.tableItemDetail.SizeF = new SizeF(3000F, 40F);
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell13,
            this.xrTableCell14,
            this.xrTableCell15,
            this.xrTableCell16,
            this.xrTableCell17,
            this.xrTableCell18,
            this.xrTableCell19,
            this.xrTableCell20,
            this.xrTableCell21,
            this.xrTableCell22,
            this.xrTableCell23});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            this.xrTableRow2.BeforePrint += new BeforePrintEventHandler(this.XrTableRow2BeforePrint);
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Dpi = 254F;
            this.xrTableCell13.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ItemNumber]")});
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.Weight = 0.15000000000000005D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Dpi = 254F;
            this.xrTableCell14.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Description]")});
            this.xrTableCell14.Multiline = true;
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.Weight = 0.6499996948242186D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.Dpi = 254F;
            this.xrTableCell15.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Unit]")});
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.Weight = 0.18000030517578136D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Quantity]")});
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell16.Weight = 0.1800000610351563D;
            this.xrTableCell16.BeforePrint += new BeforePrintEventHandler(this.FormatCellQuantity);
            // 
            // xrTableCell17
            // 
            this.xrTableCell17.Dpi = 254F;
            this.xrTableCell17.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.StylePriority.UseTextAlignment = false;
            this.xrTableCell17.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell17.Weight = 0.26285713413783496D;
            this.xrTableCell17.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.Dpi = 254F;
            this.xrTableCell18.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.StylePriority.UseTextAlignment = false;
            this.xrTableCell18.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell18.Weight = 0.26285713413783496D;
            this.xrTableCell18.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell19
            // 
            this.xrTableCell19.Dpi = 254F;
            this.xrTableCell19.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.StylePriority.UseTextAlignment = false;
            this.xrTableCell19.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell19.Weight = 0.26285713413783496D;
            this.xrTableCell19.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Dpi = 254F;
            this.xrTableCell20.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            this.xrTableCell20.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell20.Weight = 0.26285713413783496D;
            this.xrTableCell20.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.Dpi = 254F;
            this.xrTableCell21.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            this.xrTableCell21.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell21.Weight = 0.26285713413783496D;
            this.xrTableCell21.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell22
            // 
            this.xrTableCell22.Dpi = 254F;
            this.xrTableCell22.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[calcUnitRate]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.StylePriority.UseTextAlignment = false;
            this.xrTableCell22.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell22.Weight = 0.26285713413783496D;
            this.xrTableCell22.BeforePrint += new BeforePrintEventHandler(this.FormatCellRate);
            // 
            // xrTableCell23
            // 
            this.xrTableCell23.Dpi = 254F;
            this.xrTableCell23.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[calcAmount]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")});
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.StylePriority.UseTextAlignment = false;
            this.xrTableCell23.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell23.Weight = 0.26285713413783496D;
            this.xrTableCell23.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // bindingSource2
            // 
            this.bindingSource2.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule.SubmissionScheduleReportModel);
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrTable1,
            this.rtfTermsAndConditions});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 320F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrTable1
            // 
            this.xrTable1.BackColor = Color.Transparent;
            this.xrTable1.Dpi = 254F;
            this.xrTable1.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowSignature] = True, True, ?)")});
            this.xrTable1.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTable1.ForeColor = Color.Black;
            this.xrTable1.LocationFloat = new PointFloat(0F, 120F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow8});
            this.xrTable1.SizeF = new SizeF(3000F, 200F);
            this.xrTable1.StylePriority.UseBackColor = false;
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.StylePriority.UseForeColor = false;
            this.xrTable1.StylePriority.UsePadding = false;
            this.xrTable1.Visible = false;
            // 
            // xrTableRow8
            // 
            this.xrTableRow8.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell36,
            this.xrTableCell87});
            this.xrTableRow8.Dpi = 254F;
            this.xrTableRow8.Name = "xrTableRow8";
            this.xrTableRow8.Weight = 1D;
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Controls.AddRange(new XRControl[] {
            this.tableTendererSignature});
            this.xrTableCell36.Dpi = 254F;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.Weight = 0.98D;
            // 
            // tableTendererSignature
            // 
            this.tableTendererSignature.Dpi = 254F;
            this.tableTendererSignature.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowSignature] = True, True, ?)")});
            this.tableTendererSignature.LocationFloat = new PointFloat(0F, 0F);
            this.tableTendererSignature.Name = "tableTendererSignature";
            this.tableTendererSignature.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow14,
            this.xrTableRow17,
            this.xrTableRow19,
            this.xrTableRow18,
            this.xrTableRow16});
            this.tableTendererSignature.SizeF = new SizeF(979.9999F, 200F);
            this.tableTendererSignature.Visible = false;
            // 
            // xrTableRow14
            // 
            this.xrTableRow14.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell24,
            this.xrTableCell48});
            this.xrTableRow14.Dpi = 254F;
            this.xrTableRow14.Name = "xrTableRow14";
            this.xrTableRow14.Weight = 0.6666673448357593D;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.Dpi = 254F;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            this.xrTableCell24.Text = "Tenderer's Name";
            this.xrTableCell24.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell24.Weight = 1D;
            // 
            // xrTableCell48
            // 
            this.xrTableCell48.BorderDashStyle = BorderDashStyle.Dot;
            this.xrTableCell48.Borders = BorderSide.Bottom;
            this.xrTableCell48.Dpi = 254F;
            this.xrTableCell48.Name = "xrTableCell48";
            this.xrTableCell48.StylePriority.UseBorderDashStyle = false;
            this.xrTableCell48.StylePriority.UseBorders = false;
            this.xrTableCell48.Weight = 2D;
            // 
            // xrTableRow17
            // 
            this.xrTableRow17.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell60,
            this.xrTableCell85});
            this.xrTableRow17.Dpi = 254F;
            this.xrTableRow17.Name = "xrTableRow17";
            this.xrTableRow17.Weight = 0.6666673448357593D;
            // 
            // xrTableCell60
            // 
            this.xrTableCell60.Dpi = 254F;
            this.xrTableCell60.Name = "xrTableCell60";
            this.xrTableCell60.Weight = 1D;
            // 
            // xrTableCell85
            // 
            this.xrTableCell85.Dpi = 254F;
            this.xrTableCell85.Name = "xrTableCell85";
            this.xrTableCell85.Weight = 2D;
            // 
            // xrTableRow19
            // 
            this.xrTableRow19.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell92,
            this.xrTableCell93});
            this.xrTableRow19.Dpi = 254F;
            this.xrTableRow19.Name = "xrTableRow19";
            this.xrTableRow19.Weight = 0.6666673448357592D;
            // 
            // xrTableCell92
            // 
            this.xrTableCell92.Dpi = 254F;
            this.xrTableCell92.Name = "xrTableCell92";
            this.xrTableCell92.StylePriority.UseTextAlignment = false;
            this.xrTableCell92.Text = "Tenderer's Signature";
            this.xrTableCell92.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell92.Weight = 1D;
            // 
            // xrTableCell93
            // 
            this.xrTableCell93.BorderDashStyle = BorderDashStyle.Dot;
            this.xrTableCell93.Borders = BorderSide.Bottom;
            this.xrTableCell93.Dpi = 254F;
            this.xrTableCell93.Name = "xrTableCell93";
            this.xrTableCell93.StylePriority.UseBorderDashStyle = false;
            this.xrTableCell93.StylePriority.UseBorders = false;
            this.xrTableCell93.Weight = 2D;
            // 
            // xrTableRow18
            // 
            this.xrTableRow18.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell94,
            this.xrTableCell95});
            this.xrTableRow18.Dpi = 254F;
            this.xrTableRow18.Name = "xrTableRow18";
            this.xrTableRow18.Weight = 0.6666673448357592D;
            // 
            // xrTableCell94
            // 
            this.xrTableCell94.Dpi = 254F;
            this.xrTableCell94.Name = "xrTableCell94";
            this.xrTableCell94.Weight = 1D;
            // 
            // xrTableCell95
            // 
            this.xrTableCell95.Dpi = 254F;
            this.xrTableCell95.Name = "xrTableCell95";
            this.xrTableCell95.Weight = 2D;
            // 
            // xrTableRow16
            // 
            this.xrTableRow16.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell96,
            this.xrTableCell97});
            this.xrTableRow16.Dpi = 254F;
            this.xrTableRow16.Name = "xrTableRow16";
            this.xrTableRow16.Weight = 0.6666673448357594D;
            // 
            // xrTableCell96
            // 
            this.xrTableCell96.Dpi = 254F;
            this.xrTableCell96.Name = "xrTableCell96";
            this.xrTableCell96.StylePriority.UseTextAlignment = false;
            this.xrTableCell96.Text = "Date";
            this.xrTableCell96.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell96.Weight = 1D;
            // 
            // xrTableCell97
            // 
            this.xrTableCell97.BorderDashStyle = BorderDashStyle.Dot;
            this.xrTableCell97.Borders = BorderSide.Bottom;
            this.xrTableCell97.Dpi = 254F;
            this.xrTableCell97.Name = "xrTableCell97";
            this.xrTableCell97.StylePriority.UseBorderDashStyle = false;
            this.xrTableCell97.StylePriority.UseBorders = false;
            this.xrTableCell97.Weight = 2D;
            // 
            // xrTableCell87
            // 
            this.xrTableCell87.Controls.AddRange(new XRControl[] {
            this.tableWitnessSignature});
            this.xrTableCell87.Dpi = 254F;
            this.xrTableCell87.Name = "xrTableCell87";
            this.xrTableCell87.StylePriority.UseTextAlignment = false;
            this.xrTableCell87.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell87.Weight = 2.0199992382894223D;
            // 
            // tableWitnessSignature
            // 
            this.tableWitnessSignature.Dpi = 254F;
            this.tableWitnessSignature.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowWitness] = True, True, ?)")});
            this.tableWitnessSignature.LocationFloat = new PointFloat(0F, 0F);
            this.tableWitnessSignature.Name = "tableWitnessSignature";
            this.tableWitnessSignature.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow15,
            this.xrTableRow20,
            this.xrTableRow21,
            this.xrTableRow22,
            this.xrTableRow23});
            this.tableWitnessSignature.SizeF = new SizeF(1070F, 200F);
            this.tableWitnessSignature.Visible = false;
            // 
            // xrTableRow15
            // 
            this.xrTableRow15.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell86,
            this.xrTableCell98});
            this.xrTableRow15.Dpi = 254F;
            this.xrTableRow15.Name = "xrTableRow15";
            this.xrTableRow15.Weight = 0.6666673448357593D;
            // 
            // xrTableCell86
            // 
            this.xrTableCell86.Dpi = 254F;
            this.xrTableCell86.Name = "xrTableCell86";
            this.xrTableCell86.StylePriority.UseTextAlignment = false;
            this.xrTableCell86.Text = "Witness Name";
            this.xrTableCell86.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell86.Weight = 1.0934579751770783D;
            // 
            // xrTableCell98
            // 
            this.xrTableCell98.BorderDashStyle = BorderDashStyle.Dot;
            this.xrTableCell98.Borders = BorderSide.Bottom;
            this.xrTableCell98.Dpi = 254F;
            this.xrTableCell98.Name = "xrTableCell98";
            this.xrTableCell98.StylePriority.UseBorderDashStyle = false;
            this.xrTableCell98.StylePriority.UseBorders = false;
            this.xrTableCell98.Weight = 1.9065420248229217D;
            // 
            // xrTableRow20
            // 
            this.xrTableRow20.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell99,
            this.xrTableCell100});
            this.xrTableRow20.Dpi = 254F;
            this.xrTableRow20.Name = "xrTableRow20";
            this.xrTableRow20.Weight = 0.6666673448357592D;
            // 
            // xrTableCell99
            // 
            this.xrTableCell99.Dpi = 254F;
            this.xrTableCell99.Name = "xrTableCell99";
            this.xrTableCell99.Weight = 1.0934579751770783D;
            // 
            // xrTableCell100
            // 
            this.xrTableCell100.Dpi = 254F;
            this.xrTableCell100.Name = "xrTableCell100";
            this.xrTableCell100.Weight = 1.9065420248229217D;
            // 
            // xrTableRow21
            // 
            this.xrTableRow21.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell101,
            this.xrTableCell102});
            this.xrTableRow21.Dpi = 254F;
            this.xrTableRow21.Name = "xrTableRow21";
            this.xrTableRow21.Weight = 0.6666673448357593D;
            // 
            // xrTableCell101
            // 
            this.xrTableCell101.Dpi = 254F;
            this.xrTableCell101.Name = "xrTableCell101";
            this.xrTableCell101.StylePriority.UseTextAlignment = false;
            this.xrTableCell101.Text = "Witness Signature";
            this.xrTableCell101.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell101.Weight = 1.0934579751770783D;
            // 
            // xrTableCell102
            // 
            this.xrTableCell102.BorderDashStyle = BorderDashStyle.Dot;
            this.xrTableCell102.Borders = BorderSide.Bottom;
            this.xrTableCell102.Dpi = 254F;
            this.xrTableCell102.Name = "xrTableCell102";
            this.xrTableCell102.StylePriority.UseBorderDashStyle = false;
            this.xrTableCell102.StylePriority.UseBorders = false;
            this.xrTableCell102.Weight = 1.9065420248229217D;
            // 
            // xrTableRow22
            // 
            this.xrTableRow22.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell103,
            this.xrTableCell104});
            this.xrTableRow22.Dpi = 254F;
            this.xrTableRow22.Name = "xrTableRow22";
            this.xrTableRow22.Weight = 0.6666673448357593D;
            // 
            // xrTableCell103
            // 
            this.xrTableCell103.Dpi = 254F;
            this.xrTableCell103.Name = "xrTableCell103";
            this.xrTableCell103.Weight = 1.0934579751770783D;
            // 
            // xrTableCell104
            // 
            this.xrTableCell104.Dpi = 254F;
            this.xrTableCell104.Name = "xrTableCell104";
            this.xrTableCell104.Weight = 1.9065420248229217D;
            // 
            // xrTableRow23
            // 
            this.xrTableRow23.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell105,
            this.xrTableCell106});
            this.xrTableRow23.Dpi = 254F;
            this.xrTableRow23.Name = "xrTableRow23";
            this.xrTableRow23.Weight = 0.6666673448357593D;
            // 
            // xrTableCell105
            // 
            this.xrTableCell105.Dpi = 254F;
            this.xrTableCell105.Name = "xrTableCell105";
            this.xrTableCell105.StylePriority.UseTextAlignment = false;
            this.xrTableCell105.Text = "Date";
            this.xrTableCell105.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell105.Weight = 1.0934579751770783D;
            // 
            // xrTableCell106
            // 
            this.xrTableCell106.BorderDashStyle = BorderDashStyle.Dot;
            this.xrTableCell106.Borders = BorderSide.Bottom;
            this.xrTableCell106.Dpi = 254F;
            this.xrTableCell106.Name = "xrTableCell106";
            this.xrTableCell106.StylePriority.UseBorderDashStyle = false;
            this.xrTableCell106.StylePriority.UseBorders = false;
            this.xrTableCell106.Weight = 1.9065420248229217D;
            // 
            // rtfTermsAndConditions
            // 
            this.rtfTermsAndConditions.Dpi = 254F;
            this.rtfTermsAndConditions.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Rtf", "[TermsAndConditions]"),
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowTermsAndConditions] = True, True, ?)")});
            this.rtfTermsAndConditions.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.rtfTermsAndConditions.LocationFloat = new PointFloat(0F, 40F);
            this.rtfTermsAndConditions.Name = "rtfTermsAndConditions";
            this.rtfTermsAndConditions.SerializableRtfString = resources.GetString("rtfTermsAndConditions.SerializableRtfString");
            this.rtfTermsAndConditions.SizeF = new SizeF(3000F, 40F);
            this.rtfTermsAndConditions.Visible = false;
            // 
            // TotalsSummaryReport
            // 
            this.TotalsSummaryReport.Bands.AddRange(new Band[] {
            this.Detail2,
            this.DetailReport1});
            this.TotalsSummaryReport.Dpi = 254F;
            this.TotalsSummaryReport.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowSalesTaxTotals] = True, True, ?)")});
            this.TotalsSummaryReport.Level = 1;
            this.TotalsSummaryReport.Name = "TotalsSummaryReport";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
            this.tableTaxTotalsWithSellIncTax,
            this.tableTotal,
            this.tableTaxTotals});
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 240F;
            this.Detail2.Name = "Detail2";
            // 
            // tableTaxTotalsWithSellIncTax
            // 
            this.tableTaxTotalsWithSellIncTax.BackColor = Color.Transparent;
            this.tableTaxTotalsWithSellIncTax.Dpi = 254F;
            this.tableTaxTotalsWithSellIncTax.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowSalesTaxTotals] = True, True, ?)")});
            this.tableTaxTotalsWithSellIncTax.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableTaxTotalsWithSellIncTax.ForeColor = Color.Black;
            this.tableTaxTotalsWithSellIncTax.LocationFloat = new PointFloat(0F, 40F);
            this.tableTaxTotalsWithSellIncTax.Name = "tableTaxTotalsWithSellIncTax";
            this.tableTaxTotalsWithSellIncTax.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableTaxTotalsWithSellIncTax.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow7,
            this.xrTableRow9});
            this.tableTaxTotalsWithSellIncTax.SizeF = new SizeF(3000F, 79.99995F);
            this.tableTaxTotalsWithSellIncTax.StylePriority.UseBackColor = false;
            this.tableTaxTotalsWithSellIncTax.StylePriority.UseFont = false;
            this.tableTaxTotalsWithSellIncTax.StylePriority.UseForeColor = false;
            this.tableTaxTotalsWithSellIncTax.StylePriority.UsePadding = false;
            this.tableTaxTotalsWithSellIncTax.BeforePrint += new BeforePrintEventHandler(this.ShowProjectAndTaxTotalsWithSellIncludingTax);
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell73,
            this.xrTableCell74,
            this.xrTableCell75,
            this.xrTableCell76,
            this.xrTableCell77,
            this.xrTableCell78,
            this.xrTableCell79,
            this.xrTableCell80,
            this.xrTableCell81,
            this.xrTableCell82,
            this.xrTableCell83});
            this.xrTableRow7.Dpi = 254F;
            this.xrTableRow7.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.StylePriority.UseFont = false;
            this.xrTableRow7.Weight = 1D;
            // 
            // xrTableCell73
            // 
            this.xrTableCell73.Dpi = 254F;
            this.xrTableCell73.Name = "xrTableCell73";
            this.xrTableCell73.Weight = 0.15000000000000005D;
            // 
            // xrTableCell74
            // 
            this.xrTableCell74.Dpi = 254F;
            this.xrTableCell74.Name = "xrTableCell74";
            this.xrTableCell74.Text = "Total for Project (including [SalesTaxName])";
            this.xrTableCell74.Weight = 0.6499996948242186D;
            // 
            // xrTableCell75
            // 
            this.xrTableCell75.Dpi = 254F;
            this.xrTableCell75.Name = "xrTableCell75";
            this.xrTableCell75.Weight = 0.18000030517578136D;
            // 
            // xrTableCell76
            // 
            this.xrTableCell76.Dpi = 254F;
            this.xrTableCell76.Name = "xrTableCell76";
            this.xrTableCell76.StylePriority.UseTextAlignment = false;
            this.xrTableCell76.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell76.Weight = 0.1800000610351563D;
            // 
            // xrTableCell77
            // 
            this.xrTableCell77.Dpi = 254F;
            this.xrTableCell77.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourTotal]")});
            this.xrTableCell77.Name = "xrTableCell77";
            this.xrTableCell77.StylePriority.UseTextAlignment = false;
            this.xrTableCell77.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell77.Weight = 0.26285713413783485D;
            this.xrTableCell77.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell78
            // 
            this.xrTableCell78.Dpi = 254F;
            this.xrTableCell78.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialTotal]")});
            this.xrTableCell78.Name = "xrTableCell78";
            this.xrTableCell78.StylePriority.UseTextAlignment = false;
            this.xrTableCell78.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell78.Weight = 0.26285713413783485D;
            this.xrTableCell78.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell79
            // 
            this.xrTableCell79.Dpi = 254F;
            this.xrTableCell79.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantTotal]")});
            this.xrTableCell79.Name = "xrTableCell79";
            this.xrTableCell79.StylePriority.UseTextAlignment = false;
            this.xrTableCell79.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell79.Weight = 0.26285713413783485D;
            this.xrTableCell79.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell80
            // 
            this.xrTableCell80.Dpi = 254F;
            this.xrTableCell80.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractTotal]")});
            this.xrTableCell80.Name = "xrTableCell80";
            this.xrTableCell80.StylePriority.UseTextAlignment = false;
            this.xrTableCell80.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell80.Weight = 0.26285713413783485D;
            this.xrTableCell80.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell81
            // 
            this.xrTableCell81.Dpi = 254F;
            this.xrTableCell81.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherTotal]")});
            this.xrTableCell81.Name = "xrTableCell81";
            this.xrTableCell81.StylePriority.UseTextAlignment = false;
            this.xrTableCell81.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell81.Weight = 0.26285713413783485D;
            this.xrTableCell81.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell82
            // 
            this.xrTableCell82.Dpi = 254F;
            this.xrTableCell82.Name = "xrTableCell82";
            this.xrTableCell82.StylePriority.UseTextAlignment = false;
            this.xrTableCell82.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell82.Weight = 0.26285713413783485D;
            // 
            // xrTableCell83
            // 
            this.xrTableCell83.Dpi = 254F;
            this.xrTableCell83.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ProjectTotalIncludingTax]")});
            this.xrTableCell83.Name = "xrTableCell83";
            this.xrTableCell83.StylePriority.UseTextAlignment = false;
            this.xrTableCell83.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell83.Weight = 0.26285713413783485D;
            this.xrTableCell83.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell88,
            this.xrTableCell89,
            this.xrTableCell90,
            this.xrTableCell91,
            this.xrTableCell107,
            this.xrTableCell108,
            this.xrTableCell109,
            this.xrTableCell110,
            this.xrTableCell111,
            this.xrTableCell112,
            this.xrTableCell113});
            this.xrTableRow9.Dpi = 254F;
            this.xrTableRow9.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTableRow9.Name = "xrTableRow9";
            this.xrTableRow9.StylePriority.UseFont = false;
            this.xrTableRow9.Weight = 1D;
            // 
            // xrTableCell88
            // 
            this.xrTableCell88.Dpi = 254F;
            this.xrTableCell88.Name = "xrTableCell88";
            this.xrTableCell88.Weight = 0.15000000000000005D;
            // 
            // xrTableCell89
            // 
            this.xrTableCell89.Dpi = 254F;
            this.xrTableCell89.Name = "xrTableCell89";
            this.xrTableCell89.Text = "[SalesTaxName] for project ([SalesTaxName] rate = [SalesTaxRate]%)";
            this.xrTableCell89.Weight = 0.6499996948242186D;
            // 
            // xrTableCell90
            // 
            this.xrTableCell90.Dpi = 254F;
            this.xrTableCell90.Name = "xrTableCell90";
            this.xrTableCell90.Weight = 0.18000030517578136D;
            // 
            // xrTableCell91
            // 
            this.xrTableCell91.Dpi = 254F;
            this.xrTableCell91.Name = "xrTableCell91";
            this.xrTableCell91.Weight = 0.1800000610351563D;
            // 
            // xrTableCell107
            // 
            this.xrTableCell107.Dpi = 254F;
            this.xrTableCell107.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourTaxTotal]")});
            this.xrTableCell107.Name = "xrTableCell107";
            this.xrTableCell107.StylePriority.UseTextAlignment = false;
            this.xrTableCell107.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell107.Weight = 0.26285713413783496D;
            this.xrTableCell107.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell108
            // 
            this.xrTableCell108.Dpi = 254F;
            this.xrTableCell108.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialTaxTotal]")});
            this.xrTableCell108.Name = "xrTableCell108";
            this.xrTableCell108.StylePriority.UseTextAlignment = false;
            this.xrTableCell108.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell108.Weight = 0.26285713413783496D;
            this.xrTableCell108.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell109
            // 
            this.xrTableCell109.Dpi = 254F;
            this.xrTableCell109.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantTaxTotal]")});
            this.xrTableCell109.Name = "xrTableCell109";
            this.xrTableCell109.StylePriority.UseTextAlignment = false;
            this.xrTableCell109.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell109.Weight = 0.26285713413783496D;
            this.xrTableCell109.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell110
            // 
            this.xrTableCell110.Dpi = 254F;
            this.xrTableCell110.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractTaxTotal]")});
            this.xrTableCell110.Name = "xrTableCell110";
            this.xrTableCell110.StylePriority.UseTextAlignment = false;
            this.xrTableCell110.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell110.Weight = 0.26285713413783496D;
            this.xrTableCell110.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell111
            // 
            this.xrTableCell111.Dpi = 254F;
            this.xrTableCell111.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherTaxTotal]")});
            this.xrTableCell111.Name = "xrTableCell111";
            this.xrTableCell111.StylePriority.UseTextAlignment = false;
            this.xrTableCell111.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell111.Weight = 0.26285713413783496D;
            this.xrTableCell111.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell112
            // 
            this.xrTableCell112.Dpi = 254F;
            this.xrTableCell112.Name = "xrTableCell112";
            this.xrTableCell112.Weight = 0.26285713413783496D;
            // 
            // xrTableCell113
            // 
            this.xrTableCell113.Dpi = 254F;
            this.xrTableCell113.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ProjectTaxAmount]")});
            this.xrTableCell113.Name = "xrTableCell113";
            this.xrTableCell113.StylePriority.UseTextAlignment = false;
            this.xrTableCell113.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell113.Weight = 0.26285713413783496D;
            this.xrTableCell113.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // tableTotal
            // 
            this.tableTotal.BackColor = Color.Transparent;
            this.tableTotal.Dpi = 254F;
            this.tableTotal.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableTotal.ForeColor = Color.Black;
            this.tableTotal.LocationFloat = new PointFloat(0F, 0F);
            this.tableTotal.Name = "tableTotal";
            this.tableTotal.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableTotal.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3});
            this.tableTotal.SizeF = new SizeF(3000F, 40F);
            this.tableTotal.StylePriority.UseBackColor = false;
            this.tableTotal.StylePriority.UseFont = false;
            this.tableTotal.StylePriority.UseForeColor = false;
            this.tableTotal.StylePriority.UsePadding = false;
            this.tableTotal.BeforePrint += new BeforePrintEventHandler(this.ShowStandardProjectTotal);
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell25,
            this.xrTableCell26,
            this.xrTableCell27,
            this.xrTableCell28,
            this.xrTableCell29,
            this.xrTableCell30,
            this.xrTableCell31,
            this.xrTableCell32,
            this.xrTableCell33,
            this.xrTableCell34,
            this.xrTableCell35});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.Dpi = 254F;
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.Weight = 0.15000000000000005D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.Dpi = 254F;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.Text = "Total for Project";
            this.xrTableCell26.Weight = 0.6499996948242186D;
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.Dpi = 254F;
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.Weight = 0.18000030517578136D;
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.Dpi = 254F;
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell28.Weight = 0.1800000610351563D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.Dpi = 254F;
            this.xrTableCell29.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([Items.IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([Items.IsSummation] = True, 1, ?)")});
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.StylePriority.UseTextAlignment = false;
            this.xrTableCell29.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell29.Weight = 0.26285713413783496D;
            this.xrTableCell29.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell30
            // 
            this.xrTableCell30.Dpi = 254F;
            this.xrTableCell30.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([Items.IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([Items.IsSummation] = True, 1, ?)")});
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            this.xrTableCell30.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell30.Weight = 0.26285713413783496D;
            this.xrTableCell30.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell31
            // 
            this.xrTableCell31.Dpi = 254F;
            this.xrTableCell31.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([Items.IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([Items.IsSummation] = True, 1, ?)")});
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            this.xrTableCell31.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell31.Weight = 0.26285713413783496D;
            this.xrTableCell31.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell32
            // 
            this.xrTableCell32.Dpi = 254F;
            this.xrTableCell32.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([Items.IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([Items.IsSummation] = True, 1, ?)")});
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            this.xrTableCell32.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell32.Weight = 0.26285713413783496D;
            this.xrTableCell32.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.Dpi = 254F;
            this.xrTableCell33.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherTotal]"),
            new ExpressionBinding("BeforePrint", "Borders", "Iif([Items.IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([Items.IsSummation] = True, 1, ?)")});
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell33.Weight = 0.26285713413783496D;
            this.xrTableCell33.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell34
            // 
            this.xrTableCell34.Dpi = 254F;
            this.xrTableCell34.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Borders", "Iif([Items.IsSummation] = True, 'Top', ?)"),
            new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([Items.IsSummation] = True, 1, ?)")});
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell34.Weight = 0.26285713413783496D;
            // 
            // xrTableCell35
            // 
            this.xrTableCell35.Dpi = 254F;
            this.xrTableCell35.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[TotalForProject]")});
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.StylePriority.UseTextAlignment = false;
            this.xrTableCell35.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell35.Weight = 0.26285713413783496D;
            this.xrTableCell35.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // tableTaxTotals
            // 
            this.tableTaxTotals.BackColor = Color.Transparent;
            this.tableTaxTotals.Dpi = 254F;
            this.tableTaxTotals.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowSalesTaxTotals] = True, True, ?)")});
            this.tableTaxTotals.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableTaxTotals.ForeColor = Color.Black;
            this.tableTaxTotals.LocationFloat = new PointFloat(0F, 120F);
            this.tableTaxTotals.Name = "tableTaxTotals";
            this.tableTaxTotals.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableTaxTotals.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow10,
            this.xrTableRow5,
            this.xrTableRow6});
            this.tableTaxTotals.SizeF = new SizeF(3000F, 120F);
            this.tableTaxTotals.StylePriority.UseBackColor = false;
            this.tableTaxTotals.StylePriority.UseFont = false;
            this.tableTaxTotals.StylePriority.UseForeColor = false;
            this.tableTaxTotals.StylePriority.UsePadding = false;
            this.tableTaxTotals.BeforePrint += new BeforePrintEventHandler(this.ShowProjectAndTaxTotalsWithoutSellIncludingTax);
            // 
            // xrTableRow10
            // 
            this.xrTableRow10.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell115,
            this.xrTableCell116,
            this.xrTableCell117,
            this.xrTableCell118,
            this.xrTableCell119,
            this.xrTableCell120,
            this.xrTableCell121,
            this.xrTableCell122,
            this.xrTableCell123,
            this.xrTableCell124,
            this.xrTableCell125});
            this.xrTableRow10.Dpi = 254F;
            this.xrTableRow10.Name = "xrTableRow10";
            this.xrTableRow10.Weight = 1D;
            // 
            // xrTableCell115
            // 
            this.xrTableCell115.Dpi = 254F;
            this.xrTableCell115.Name = "xrTableCell115";
            this.xrTableCell115.Weight = 0.15000000000000005D;
            // 
            // xrTableCell116
            // 
            this.xrTableCell116.Dpi = 254F;
            this.xrTableCell116.Name = "xrTableCell116";
            this.xrTableCell116.Text = "Total for Project (excluding [SalesTaxName])";
            this.xrTableCell116.Weight = 0.6499996948242186D;
            // 
            // xrTableCell117
            // 
            this.xrTableCell117.Dpi = 254F;
            this.xrTableCell117.Name = "xrTableCell117";
            this.xrTableCell117.Weight = 0.18000030517578136D;
            // 
            // xrTableCell118
            // 
            this.xrTableCell118.Dpi = 254F;
            this.xrTableCell118.Name = "xrTableCell118";
            this.xrTableCell118.StylePriority.UseTextAlignment = false;
            this.xrTableCell118.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell118.Weight = 0.1800000610351563D;
            // 
            // xrTableCell119
            // 
            this.xrTableCell119.Dpi = 254F;
            this.xrTableCell119.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourTotal]")});
            this.xrTableCell119.Name = "xrTableCell119";
            this.xrTableCell119.StylePriority.UseTextAlignment = false;
            this.xrTableCell119.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell119.Weight = 0.26285713413783485D;
            this.xrTableCell119.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell120
            // 
            this.xrTableCell120.Dpi = 254F;
            this.xrTableCell120.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialTotal]")});
            this.xrTableCell120.Name = "xrTableCell120";
            this.xrTableCell120.StylePriority.UseTextAlignment = false;
            this.xrTableCell120.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell120.Weight = 0.26285713413783485D;
            this.xrTableCell120.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell121
            // 
            this.xrTableCell121.Dpi = 254F;
            this.xrTableCell121.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantTotal]")});
            this.xrTableCell121.Name = "xrTableCell121";
            this.xrTableCell121.StylePriority.UseTextAlignment = false;
            this.xrTableCell121.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell121.Weight = 0.26285713413783485D;
            this.xrTableCell121.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell122
            // 
            this.xrTableCell122.Dpi = 254F;
            this.xrTableCell122.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractTotal]")});
            this.xrTableCell122.Name = "xrTableCell122";
            this.xrTableCell122.StylePriority.UseTextAlignment = false;
            this.xrTableCell122.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell122.Weight = 0.26285713413783485D;
            this.xrTableCell122.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell123
            // 
            this.xrTableCell123.Dpi = 254F;
            this.xrTableCell123.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherTotal]")});
            this.xrTableCell123.Name = "xrTableCell123";
            this.xrTableCell123.StylePriority.UseTextAlignment = false;
            this.xrTableCell123.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell123.Weight = 0.26285713413783485D;
            this.xrTableCell123.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell124
            // 
            this.xrTableCell124.Dpi = 254F;
            this.xrTableCell124.Name = "xrTableCell124";
            this.xrTableCell124.StylePriority.UseTextAlignment = false;
            this.xrTableCell124.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell124.Weight = 0.26285713413783485D;
            // 
            // xrTableCell125
            // 
            this.xrTableCell125.Dpi = 254F;
            this.xrTableCell125.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ProjectTotalExcludingTax]")});
            this.xrTableCell125.Name = "xrTableCell125";
            this.xrTableCell125.StylePriority.UseTextAlignment = false;
            this.xrTableCell125.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell125.Weight = 0.26285713413783485D;
            this.xrTableCell125.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell49,
            this.xrTableCell50,
            this.xrTableCell51,
            this.xrTableCell52,
            this.xrTableCell53,
            this.xrTableCell54,
            this.xrTableCell55,
            this.xrTableCell56,
            this.xrTableCell57,
            this.xrTableCell58,
            this.xrTableCell59});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.StylePriority.UseFont = false;
            this.xrTableRow5.Weight = 1D;
            // 
            // xrTableCell49
            // 
            this.xrTableCell49.Dpi = 254F;
            this.xrTableCell49.Name = "xrTableCell49";
            this.xrTableCell49.Weight = 0.15000000000000005D;
            // 
            // xrTableCell50
            // 
            this.xrTableCell50.Dpi = 254F;
            this.xrTableCell50.Name = "xrTableCell50";
            this.xrTableCell50.Text = "[SalesTaxName] for project ([SalesTaxName] rate = [SalesTaxRate]%)";
            this.xrTableCell50.Weight = 0.6499996948242186D;
            // 
            // xrTableCell51
            // 
            this.xrTableCell51.Dpi = 254F;
            this.xrTableCell51.Name = "xrTableCell51";
            this.xrTableCell51.Weight = 0.18000030517578136D;
            // 
            // xrTableCell52
            // 
            this.xrTableCell52.Dpi = 254F;
            this.xrTableCell52.Name = "xrTableCell52";
            this.xrTableCell52.StylePriority.UseTextAlignment = false;
            this.xrTableCell52.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell52.Weight = 0.1800000610351563D;
            // 
            // xrTableCell53
            // 
            this.xrTableCell53.Dpi = 254F;
            this.xrTableCell53.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourTaxTotal]")});
            this.xrTableCell53.Name = "xrTableCell53";
            this.xrTableCell53.StylePriority.UseTextAlignment = false;
            this.xrTableCell53.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell53.Weight = 0.26285713413783485D;
            this.xrTableCell53.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell54
            // 
            this.xrTableCell54.Dpi = 254F;
            this.xrTableCell54.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialTaxTotal]")});
            this.xrTableCell54.Name = "xrTableCell54";
            this.xrTableCell54.StylePriority.UseTextAlignment = false;
            this.xrTableCell54.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell54.Weight = 0.26285713413783485D;
            this.xrTableCell54.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell55
            // 
            this.xrTableCell55.Dpi = 254F;
            this.xrTableCell55.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantTaxTotal]")});
            this.xrTableCell55.Name = "xrTableCell55";
            this.xrTableCell55.StylePriority.UseTextAlignment = false;
            this.xrTableCell55.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell55.Weight = 0.26285713413783485D;
            this.xrTableCell55.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell56
            // 
            this.xrTableCell56.Dpi = 254F;
            this.xrTableCell56.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractTaxTotal]")});
            this.xrTableCell56.Name = "xrTableCell56";
            this.xrTableCell56.StylePriority.UseTextAlignment = false;
            this.xrTableCell56.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell56.Weight = 0.26285713413783485D;
            this.xrTableCell56.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell57
            // 
            this.xrTableCell57.Dpi = 254F;
            this.xrTableCell57.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherTaxTotal]")});
            this.xrTableCell57.Name = "xrTableCell57";
            this.xrTableCell57.StylePriority.UseTextAlignment = false;
            this.xrTableCell57.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell57.Weight = 0.26285713413783485D;
            this.xrTableCell57.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell58
            // 
            this.xrTableCell58.Dpi = 254F;
            this.xrTableCell58.Name = "xrTableCell58";
            this.xrTableCell58.StylePriority.UseTextAlignment = false;
            this.xrTableCell58.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell58.Weight = 0.26285713413783485D;
            // 
            // xrTableCell59
            // 
            this.xrTableCell59.Dpi = 254F;
            this.xrTableCell59.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ProjectTaxAmount]")});
            this.xrTableCell59.Name = "xrTableCell59";
            this.xrTableCell59.StylePriority.UseTextAlignment = false;
            this.xrTableCell59.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell59.Weight = 0.26285713413783485D;
            this.xrTableCell59.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell61,
            this.xrTableCell62,
            this.xrTableCell63,
            this.xrTableCell64,
            this.xrTableCell65,
            this.xrTableCell66,
            this.xrTableCell67,
            this.xrTableCell68,
            this.xrTableCell69,
            this.xrTableCell70,
            this.xrTableCell71});
            this.xrTableRow6.Dpi = 254F;
            this.xrTableRow6.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.StylePriority.UseFont = false;
            this.xrTableRow6.Weight = 1D;
            // 
            // xrTableCell61
            // 
            this.xrTableCell61.Dpi = 254F;
            this.xrTableCell61.Name = "xrTableCell61";
            this.xrTableCell61.Weight = 0.15000000000000005D;
            // 
            // xrTableCell62
            // 
            this.xrTableCell62.Dpi = 254F;
            this.xrTableCell62.Name = "xrTableCell62";
            this.xrTableCell62.Text = "Total for Project (including [SalesTaxName])";
            this.xrTableCell62.Weight = 0.6499996948242186D;
            // 
            // xrTableCell63
            // 
            this.xrTableCell63.Dpi = 254F;
            this.xrTableCell63.Name = "xrTableCell63";
            this.xrTableCell63.Weight = 0.18000030517578136D;
            // 
            // xrTableCell64
            // 
            this.xrTableCell64.Dpi = 254F;
            this.xrTableCell64.Name = "xrTableCell64";
            this.xrTableCell64.Weight = 0.1800000610351563D;
            // 
            // xrTableCell65
            // 
            this.xrTableCell65.Dpi = 254F;
            this.xrTableCell65.Name = "xrTableCell65";
            this.xrTableCell65.Weight = 0.26285713413783496D;
            // 
            // xrTableCell66
            // 
            this.xrTableCell66.Dpi = 254F;
            this.xrTableCell66.Name = "xrTableCell66";
            this.xrTableCell66.Weight = 0.26285713413783496D;
            // 
            // xrTableCell67
            // 
            this.xrTableCell67.Dpi = 254F;
            this.xrTableCell67.Name = "xrTableCell67";
            this.xrTableCell67.Weight = 0.26285713413783496D;
            // 
            // xrTableCell68
            // 
            this.xrTableCell68.Dpi = 254F;
            this.xrTableCell68.Name = "xrTableCell68";
            this.xrTableCell68.Weight = 0.26285713413783496D;
            // 
            // xrTableCell69
            // 
            this.xrTableCell69.Dpi = 254F;
            this.xrTableCell69.Name = "xrTableCell69";
            this.xrTableCell69.Weight = 0.26285713413783496D;
            // 
            // xrTableCell70
            // 
            this.xrTableCell70.Dpi = 254F;
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell70.Weight = 0.26285713413783496D;
            // 
            // xrTableCell71
            // 
            this.xrTableCell71.Dpi = 254F;
            this.xrTableCell71.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ProjectTotalIncludingTax]")});
            this.xrTableCell71.Name = "xrTableCell71";
            this.xrTableCell71.StylePriority.UseTextAlignment = false;
            this.xrTableCell71.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell71.Weight = 0.26285713413783496D;
            this.xrTableCell71.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] {
            this.Detail4});
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] {
            this.tableExcludeTax});
            this.Detail4.Dpi = 254F;
            this.Detail4.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Visible", "Iif([ShowExcludeSalesTaxStatement] = True, True, ?)")});
            this.Detail4.HeightF = 40F;
            this.Detail4.Name = "Detail4";
            this.Detail4.Visible = false;
            // 
            // tableExcludeTax
            // 
            this.tableExcludeTax.BackColor = Color.Transparent;
            this.tableExcludeTax.Dpi = 254F;
            this.tableExcludeTax.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableExcludeTax.ForeColor = Color.Black;
            this.tableExcludeTax.LocationFloat = new PointFloat(0F, 0F);
            this.tableExcludeTax.Name = "tableExcludeTax";
            this.tableExcludeTax.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableExcludeTax.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow4});
            this.tableExcludeTax.SizeF = new SizeF(3000F, 40F);
            this.tableExcludeTax.StylePriority.UseBackColor = false;
            this.tableExcludeTax.StylePriority.UseFont = false;
            this.tableExcludeTax.StylePriority.UseForeColor = false;
            this.tableExcludeTax.StylePriority.UsePadding = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell37,
            this.xrTableCell38,
            this.xrTableCell39,
            this.xrTableCell40,
            this.xrTableCell41,
            this.xrTableCell42,
            this.xrTableCell43,
            this.xrTableCell44,
            this.xrTableCell45,
            this.xrTableCell46,
            this.xrTableCell47});
            this.xrTableRow4.Dpi = 254F;
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.Dpi = 254F;
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.Weight = 0.03000030731639712D;
            // 
            // xrTableCell38
            // 
            this.xrTableCell38.Dpi = 254F;
            this.xrTableCell38.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.StylePriority.UseFont = false;
            this.xrTableCell38.Text = "[SalesTaxName] has not been included in this tender";
            this.xrTableCell38.Weight = 0.7699996921484473D;
            // 
            // xrTableCell39
            // 
            this.xrTableCell39.Dpi = 254F;
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell39.Weight = 0.1799999393216152D;
            // 
            // xrTableCell40
            // 
            this.xrTableCell40.Dpi = 254F;
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell40.StylePriority.UseTextAlignment = false;
            this.xrTableCell40.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell40.Weight = 0.17999993860807467D;
            // 
            // xrTableCell41
            // 
            this.xrTableCell41.Dpi = 254F;
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            this.xrTableCell41.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell41.Weight = 0.2628571527271334D;
            // 
            // xrTableCell42
            // 
            this.xrTableCell42.Dpi = 254F;
            this.xrTableCell42.Name = "xrTableCell42";
            this.xrTableCell42.StylePriority.UseTextAlignment = false;
            this.xrTableCell42.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell42.Weight = 0.2628571527271334D;
            // 
            // xrTableCell43
            // 
            this.xrTableCell43.Dpi = 254F;
            this.xrTableCell43.Name = "xrTableCell43";
            this.xrTableCell43.StylePriority.UseTextAlignment = false;
            this.xrTableCell43.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell43.Weight = 0.2628571527271334D;
            // 
            // xrTableCell44
            // 
            this.xrTableCell44.Dpi = 254F;
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.StylePriority.UseTextAlignment = false;
            this.xrTableCell44.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell44.Weight = 0.2628571527271334D;
            // 
            // xrTableCell45
            // 
            this.xrTableCell45.Dpi = 254F;
            this.xrTableCell45.Name = "xrTableCell45";
            this.xrTableCell45.StylePriority.UseTextAlignment = false;
            this.xrTableCell45.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell45.Weight = 0.2628571527271334D;
            // 
            // xrTableCell46
            // 
            this.xrTableCell46.Dpi = 254F;
            this.xrTableCell46.Name = "xrTableCell46";
            this.xrTableCell46.StylePriority.UseTextAlignment = false;
            this.xrTableCell46.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell46.Weight = 0.2628571527271334D;
            // 
            // xrTableCell47
            // 
            this.xrTableCell47.Dpi = 254F;
            this.xrTableCell47.Name = "xrTableCell47";
            this.xrTableCell47.StylePriority.UseTextAlignment = false;
            this.xrTableCell47.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell47.Weight = 0.2628571527271334D;
            // 
            // tableHeaders
            // 
            this.tableHeaders.BackColor = Color.FromArgb(230, 230, 255);
            this.tableHeaders.Dpi = 254F;
            this.tableHeaders.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.tableHeaders.ForeColor = Color.DarkBlue;
            this.tableHeaders.LocationFloat = new PointFloat(0F, 60F);
            this.tableHeaders.Name = "tableHeaders";
            this.tableHeaders.Padding = new PaddingInfo(10, 10, 0, 0, 254F);
            this.tableHeaders.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.tableHeaders.SizeF = new SizeF(3000F, 40F);
            this.tableHeaders.StylePriority.UseBackColor = false;
            this.tableHeaders.StylePriority.UseFont = false;
            this.tableHeaders.StylePriority.UseForeColor = false;
            this.tableHeaders.StylePriority.UsePadding = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell8,
            this.xrTableCell7,
            this.xrTableCell9,
            this.xrTableCell6,
            this.xrTableCell10,
            this.xrTableCell12});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Text = "Item #";
            this.xrTableCell1.Weight = 0.15000000000000005D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Dpi = 254F;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Text = "Description";
            this.xrTableCell2.Weight = 0.6499996948242186D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Dpi = 254F;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Text = "Unit";
            this.xrTableCell3.Weight = 0.18000030517578136D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Dpi = 254F;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "Quantity";
            this.xrTableCell4.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell4.Weight = 0.1800000610351563D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[LabourHeader]")});
            this.xrTableCell5.Multiline = true;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell5.Weight = 0.26285713413783496D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MaterialHeader]")});
            this.xrTableCell8.Multiline = true;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell8.Weight = 0.26285713413783496D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[PlantHeader]")});
            this.xrTableCell7.Multiline = true;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell7.Weight = 0.26285713413783496D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Dpi = 254F;
            this.xrTableCell9.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SubcontractHeader]")});
            this.xrTableCell9.Multiline = true;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell9.Weight = 0.26285713413783496D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[OtherHeader]")});
            this.xrTableCell6.Multiline = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell6.Weight = 0.26285713413783496D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Dpi = 254F;
            this.xrTableCell10.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[UnitRateHeader]")});
            this.xrTableCell10.Multiline = true;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell10.Weight = 0.26285713413783496D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Dpi = 254F;
            this.xrTableCell12.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[AmountHeader]")});
            this.xrTableCell12.Multiline = true;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell12.Weight = 0.26285713413783496D;
            // 
            // PageHeader1
            // 
            this.PageHeader1.Name = "PageHeader1";
            // 
            // calcTotalForProjectInclTax
            // 
            this.calcTotalForProjectInclTax.Expression = "Iif([ShowSalesTaxTotals], 'Total for project (including ' + [SalesTaxName] + ')', 'Total for project')";
            this.calcTotalForProjectInclTax.Name = "calcTotalForProjectInclTax";
            // 
            // calcTotalForProjectExclTax
            // 
            this.calcTotalForProjectExclTax.Expression = "Iif([ShowSalesTaxTotals], 'Total for project (excluding ' + [SalesTaxName] + ')', 'Total for project')";
            this.calcTotalForProjectExclTax.Name = "calcTotalForProjectExclTax";
            // 
            // calcAmount
            // 
            this.calcAmount.DataMember = "Items";
            this.calcAmount.Expression = "Iif([ShowZeroSellText],  [ZeroSellText], [calculatedField1])";
            this.calcAmount.Name = "calcAmount";
            // 
            // calcUnitRate
            // 
            this.calcUnitRate.DataMember = "Items";
            this.calcUnitRate.Expression = "Iif([ShowZeroSellText],  '', [SellRate])";
            this.calcUnitRate.Name = "calcUnitRate";
            // 
            // calculatedField1
            // 
            this.calculatedField1.DataMember = "Items";
            this.calculatedField1.DisplayName = "calcShowRateOnlyOrTotal";
            this.calculatedField1.Expression = "Iif([IsRateOnly],  'Rate Only', [SellTotal])";
            this.calculatedField1.Name = "calculatedField1";
            // 
            // AmountHeader
            // 
            this.AmountHeader.Expression = "Iif([SellTotalsExcludingTax], 'Amount', 'Amount\ninc. ' + [SalesTaxName])";
            this.AmountHeader.FieldType = FieldType.String;
            this.AmountHeader.Name = "AmountHeader";
            // 
            // UnitRateHeader
            // 
            this.UnitRateHeader.Expression = "Iif([SellTotalsExcludingTax], 'Unit Rate', 'Unit Rate\ninc. ' + [SalesTaxName])";
            this.UnitRateHeader.Name = "UnitRateHeader";
            // 
            // LabourHeader
            // 
            this.LabourHeader.Expression = "Iif([SellTotalsExcludingTax], 'Labour', 'Labour\ninc. ' + [SalesTaxName])";
            this.LabourHeader.FieldType = FieldType.String;
            this.LabourHeader.Name = "LabourHeader";
            // 
            // MaterialHeader
            // 
            this.MaterialHeader.Expression = "Iif([SellTotalsExcludingTax], 'Material', 'Material\ninc. ' + [SalesTaxName])";
            this.MaterialHeader.FieldType = FieldType.String;
            this.MaterialHeader.Name = "MaterialHeader";
            // 
            // PlantHeader
            // 
            this.PlantHeader.Expression = "Iif([SellTotalsExcludingTax], 'Plant', 'Plant\ninc. ' + [SalesTaxName])";
            this.PlantHeader.FieldType = FieldType.String;
            this.PlantHeader.Name = "PlantHeader";
            // 
            // SubcontractHeader
            // 
            this.SubcontractHeader.Expression = "Iif([SellTotalsExcludingTax], 'Subcontract', 'Subcontract\ninc. ' + [SalesTaxName])";
            this.SubcontractHeader.Name = "SubcontractHeader";
            // 
            // OtherHeader
            // 
            this.OtherHeader.Expression = "Iif([SellTotalsExcludingTax], [ReportInformation].[OtherResourceTypeTitle], [ReportInformation].[OtherResourceTypeTitle] + ' inc. ' + [SalesTaxName])";
            this.OtherHeader.Name = "OtherHeader";
            // 
            // TotalForProject
            // 
            this.TotalForProject.Expression = "Iif([SellTotalsExcludingTax], [ProjectTotalExcludingTax], [ProjectTotalIncludingTax])";
            this.TotalForProject.Name = "TotalForProject";
            // 
            // SubmissionScheduleReport
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.SubmissionScheduleItemsReport,
            this.ReportFooter,
            this.TotalsSummaryReport,
            this.PageHeader,
            this.PageFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.calcTotalForProjectInclTax,
            this.calcTotalForProjectExclTax,
            this.calcAmount,
            this.calcUnitRate,
            this.calculatedField1,
            this.AmountHeader,
            this.UnitRateHeader,
            this.LabourHeader,
            this.MaterialHeader,
            this.PlantHeader,
            this.SubcontractHeader,
            this.OtherHeader,
            this.TotalForProject});
            this.DataSource = this.bindingSource2;
            this.Margins = new DXMargins(95F, 95F, 100F, 100F);
            this.PageWidth = 3190;
            this.PaperKind = DXPaperKind.Custom;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            this.Version = "24.2";
            this.BeforePrint += new BeforePrintEventHandler(this.SubmissionScheduleReportBeforePrint);
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.TotalsSummaryReport, 0);
            this.Controls.SetChildIndex(this.ReportFooter, 0);
            this.Controls.SetChildIndex(this.SubmissionScheduleItemsReport, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tableItemDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTendererSignature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableWitnessSignature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtfTermsAndConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTaxTotalsWithSellIncTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTaxTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableExcludeTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private DetailReportBand SubmissionScheduleItemsReport;
        private DetailBand SubmissionScheduleItemsDetailReport;
        private System.Windows.Forms.BindingSource bindingSource2;
        private ReportFooterBand ReportFooter;
        private DetailReportBand TotalsSummaryReport;
        private DetailBand Detail2;
        private XRRichText rtfTermsAndConditions;
        private DetailReportBand DetailReport1;
        private DetailBand Detail4;
        private PageHeaderBand PageHeader1;
        private XRTable tableHeaders;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell12;
        private XRTable tableItemDetail;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTable tableTotal;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTable tableTaxTotals;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell59;
        private XRTable tableExcludeTax;
        private XRTableRow xrTableRow4;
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
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private CalculatedField calcTotalForProjectInclTax;
        private CalculatedField calcTotalForProjectExclTax;
        private XRTable xrTable1;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell87;
        private XRTable tableTendererSignature;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell48;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell85;
        private XRTableRow xrTableRow19;
        private XRTableCell xrTableCell92;
        private XRTableCell xrTableCell93;
        private XRTableRow xrTableRow18;
        private XRTableCell xrTableCell94;
        private XRTableCell xrTableCell95;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell96;
        private XRTableCell xrTableCell97;
        private XRTable tableWitnessSignature;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell98;
        private XRTableRow xrTableRow20;
        private XRTableCell xrTableCell99;
        private XRTableCell xrTableCell100;
        private XRTableRow xrTableRow21;
        private XRTableCell xrTableCell101;
        private XRTableCell xrTableCell102;
        private XRTableRow xrTableRow22;
        private XRTableCell xrTableCell103;
        private XRTableCell xrTableCell104;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell105;
        private XRTableCell xrTableCell106;
        private CalculatedField calcAmount;
        private CalculatedField calcUnitRate;
        private CalculatedField calculatedField1;
        private CalculatedField AmountHeader;
        private CalculatedField UnitRateHeader;
        private CalculatedField LabourHeader;
        private CalculatedField MaterialHeader;
        private CalculatedField PlantHeader;
        private CalculatedField SubcontractHeader;
        private CalculatedField OtherHeader;
        private XRTable tableTaxTotalsWithSellIncTax;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell73;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCell77;
        private XRTableCell xrTableCell78;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell80;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell82;
        private XRTableCell xrTableCell83;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell90;
        private XRTableCell xrTableCell91;
        private XRTableCell xrTableCell107;
        private XRTableCell xrTableCell108;
        private XRTableCell xrTableCell109;
        private XRTableCell xrTableCell110;
        private XRTableCell xrTableCell111;
        private XRTableCell xrTableCell112;
        private XRTableCell xrTableCell113;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell115;
        private XRTableCell xrTableCell116;
        private XRTableCell xrTableCell117;
        private XRTableCell xrTableCell118;
        private XRTableCell xrTableCell119;
        private XRTableCell xrTableCell120;
        private XRTableCell xrTableCell121;
        private XRTableCell xrTableCell122;
        private XRTableCell xrTableCell123;
        private XRTableCell xrTableCell124;
        private XRTableCell xrTableCell125;
        private CalculatedField TotalForProject;
        private XRPageBreak xrPageBreak1;
    }
}
