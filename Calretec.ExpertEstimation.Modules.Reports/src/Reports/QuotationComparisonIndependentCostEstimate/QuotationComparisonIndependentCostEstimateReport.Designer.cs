namespace Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonIndependentCostEstimate
{
    public partial class QuotationComparisonIndependentCostEstimateReport
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRTable xrTable4, xrTable1, xrTable2, xrTable9, xrTable8, xrTable3, xrTable13, xrTable12, xrTable7, xrTable6, xrTable10, xrTable11;
            DevExpress.XtraReports.UI.XRWatermark xrWatermark1 = new DevExpress.XtraReports.UI.XRWatermark();
            xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrQuoterNameTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrQuoterNotesTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            iceLineNumberTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell33 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            iceResourceUnitTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceResourceQuantityTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceProductionTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceNumberTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceResourceRateTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceLabourTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceMaterialTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            icePlantTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceSubcontractTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceOtherTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            iceTotalTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell56 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell57 = new DevExpress.XtraReports.UI.XRTableCell();
            summaryLabourSumTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            summaryMaterialSumTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            summaryPlantSumTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            summarySubcontractSumTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            summaryOtherSumTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            summaryTotalSumTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell54 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell55 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow14 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell81 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell104 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell105 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell106 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell107 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell108 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell109 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell110 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell111 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell112 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell113 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell114 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell115 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell116 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell117 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow13 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell78 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell79 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell91 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell92 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell93 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell94 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell95 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell96 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell97 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell98 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell99 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell100 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell101 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell102 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell103 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell42 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell53 = new DevExpress.XtraReports.UI.XRTableCell();
            xrRlResourceTypeTableCell123 = new DevExpress.XtraReports.UI.XRTableCell();
            xrRlResourceNameTableCell124 = new DevExpress.XtraReports.UI.XRTableCell();
            xrRlUnitTableCell125 = new DevExpress.XtraReports.UI.XRTableCell();
            xrRlQuantityTableCell126 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell127 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell128 = new DevExpress.XtraReports.UI.XRTableCell();
            xrRlRateTableCell129 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell130 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell131 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell132 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell133 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell134 = new DevExpress.XtraReports.UI.XRTableCell();
            xrRlTotalTableCell135 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell35 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell39 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell41 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell49 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell50 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell51 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell52 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell118 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell119 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell120 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell121 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell122 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow11 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell43 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell44 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell58 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell59 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell60 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell62 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell63 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell65 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell66 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell67 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell68 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell69 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell70 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell71 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell73 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow12 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell45 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell46 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell47 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell34 = new DevExpress.XtraReports.UI.XRTableCell();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            TopMarginMain = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMarginMain = new DevExpress.XtraReports.UI.BottomMarginBand();
            DetailMain = new DevExpress.XtraReports.UI.DetailBand();
            ComparisonDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            ComparisonItem = new DevExpress.XtraReports.UI.DetailBand();
            QuotersDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            QuoterDetail = new DevExpress.XtraReports.UI.DetailBand();
            IndependentCostEstimateItemsDetail = new DevExpress.XtraReports.UI.DetailReportBand();
            IndependentCostEstimateItemDetail = new DevExpress.XtraReports.UI.DetailBand();
            IndependentCostEstimateSummary = new DevExpress.XtraReports.UI.ReportFooterBand();
            GroupResourceDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            ReportHeader1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            subGroupResourceCostEstimateLine = new DevExpress.XtraReports.UI.XRSubreport();
            ResourceListDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            ResourceListItemDetail = new DevExpress.XtraReports.UI.DetailBand();
            ResourceListReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            PlaceholderDetailReport3 = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            UnitSummariesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            UnitSummaryDetailItem = new DevExpress.XtraReports.UI.DetailBand();
            xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow10 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell72 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell74 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell75 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell76 = new DevExpress.XtraReports.UI.XRTableCell();
            xrUsUnitTableCell77 = new DevExpress.XtraReports.UI.XRTableCell();
            xrUsQuantityTableCell80 = new DevExpress.XtraReports.UI.XRTableCell();
            xrUsRateTableCell82 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell83 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell84 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell85 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell86 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell87 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell88 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell89 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell90 = new DevExpress.XtraReports.UI.XRTableCell();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTable9 = new DevExpress.XtraReports.UI.XRTable();
            xrTable8 = new DevExpress.XtraReports.UI.XRTable();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTable13 = new DevExpress.XtraReports.UI.XRTable();
            xrTable12 = new DevExpress.XtraReports.UI.XRTable();
            xrTable7 = new DevExpress.XtraReports.UI.XRTable();
            xrTable6 = new DevExpress.XtraReports.UI.XRTable();
            xrTable10 = new DevExpress.XtraReports.UI.XRTable();
            xrTable11 = new DevExpress.XtraReports.UI.XRTable();
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            this.Detail.HeightF = 5.220805F;
            // 
            // PageHeader
            // 
            this.PageHeader.BackColor = System.Drawing.Color.Transparent;
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable3});
            this.PageHeader.HeightF = 100F;
            this.PageHeader.Controls.SetChildIndex(xrTable3, 0);
            this.PageFooter.HeightF = 77.62084F;
            //
            // xrTable4
            //
            xrTable4.BackColor = System.Drawing.Color.DarkGray;
            xrTable4.Dpi = 254F;
            xrTable4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable4.Name = "xrTable4";
            xrTable4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4,
            this.xrTableRow5});
            xrTable4.SizeF = new System.Drawing.SizeF(3070F, 80F);
            xrTable4.StylePriority.UseBackColor = false;
            //
            // xrTableRow4
            //
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell37});
            this.xrTableRow4.Dpi = 254F;
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 0.6299214400644377;
            //
            // xrTableCell37
            //
            this.xrTableCell37.Dpi = 254F;
            this.xrTableCell37.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]")});
            this.xrTableCell37.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell37.Multiline = true;
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.StylePriority.UseFont = false;
            this.xrTableCell37.Text = "xrTableCell37";
            this.xrTableCell37.Weight = 3.010869565217391D;
            //
            // xrTableRow5
            //
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell3});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 0.6299215001384104D;
            //
            // xrTableCell3
            //
            this.xrTableCell3.Dpi = 254F;
            this.xrTableCell3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Description]")});
            this.xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell3.Multiline = true;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.Weight = 3.010869565217391D;
            //
            // xrTable1
            //
            xrTable1.Dpi = 254F;
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20.00007F);
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            xrTable1.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable1.StylePriority.UsePadding = false;
            //
            // xrTableRow1
            //
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrQuoterNameTableCell1,
            this.xrQuoterNotesTableCell2,
            this.xrTableCell7});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            //
            // xrQuoterNameTableCell1
            //
            this.xrQuoterNameTableCell1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrQuoterNameTableCell1.Dpi = 254F;
            this.xrQuoterNameTableCell1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[QuoterName]")});
            this.xrQuoterNameTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrQuoterNameTableCell1.Multiline = true;
            this.xrQuoterNameTableCell1.Name = "xrQuoterNameTableCell1";
            this.xrQuoterNameTableCell1.StylePriority.UseBackColor = false;
            this.xrQuoterNameTableCell1.StylePriority.UseFont = false;
            this.xrQuoterNameTableCell1.Text = "xrQuoterNameTableCell1";
            this.xrQuoterNameTableCell1.Weight = 0.5869569197944973D;
            //
            // xrQuoterNotesTableCell2
            //
            this.xrQuoterNotesTableCell2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrQuoterNotesTableCell2.Dpi = 254F;
            this.xrQuoterNotesTableCell2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Notes]")});
            this.xrQuoterNotesTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrQuoterNotesTableCell2.Multiline = true;
            this.xrQuoterNotesTableCell2.Name = "xrQuoterNotesTableCell2";
            this.xrQuoterNotesTableCell2.StylePriority.UseBackColor = false;
            this.xrQuoterNotesTableCell2.StylePriority.UseFont = false;
            this.xrQuoterNotesTableCell2.Text = "xrQuoterNotesTableCell2";
            this.xrQuoterNotesTableCell2.Weight = 2.1491995876074905D;
            //
            // xrTableCell7
            //
            this.xrTableCell7.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell7.Multiline = true;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTableCell7.StylePriority.UseBackColor = false;
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.StylePriority.UsePadding = false;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell7.Weight = 0.2638437579682572D;
            //
            // xrTable2
            //
            xrTable2.Dpi = 254F;
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            xrTable2.SizeF = new System.Drawing.SizeF(3070F, 40F);
            //
            // xrTableRow2
            //
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.iceLineNumberTableCell,
            this.xrTableCell27,
            this.xrTableCell33,
            this.xrTableCell5,
            this.iceResourceUnitTableCell,
            this.iceResourceQuantityTableCell,
            this.iceProductionTableCell,
            this.iceNumberTableCell,
            this.iceResourceRateTableCell,
            this.iceLabourTableCell,
            this.iceMaterialTableCell,
            this.icePlantTableCell,
            this.iceSubcontractTableCell,
            this.iceOtherTableCell,
            this.iceTotalTableCell});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            this.xrTableRow2.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.IndependentCostEstimateTableRowBeforePrint);
            //
            // iceLineNumberTableCell
            //
            this.iceLineNumberTableCell.Dpi = 254F;
            this.iceLineNumberTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[LineNumber]")});
            this.iceLineNumberTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceLineNumberTableCell.Multiline = true;
            this.iceLineNumberTableCell.Name = "iceLineNumberTableCell";
            this.iceLineNumberTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceLineNumberTableCell.StylePriority.UseFont = false;
            this.iceLineNumberTableCell.StylePriority.UsePadding = false;
            this.iceLineNumberTableCell.Text = "iceLineNumberTableCell";
            this.iceLineNumberTableCell.Weight = 0.19467028961694943D;
            //
            // xrTableCell27
            //
            this.xrTableCell27.Dpi = 254F;
            this.xrTableCell27.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]")});
            this.xrTableCell27.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell27.Multiline = true;
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTableCell27.StylePriority.UseFont = false;
            this.xrTableCell27.StylePriority.UsePadding = false;
            this.xrTableCell27.Text = "iceDescriptionTableCell";
            this.xrTableCell27.Weight = 0.63710275964719D;
            //
            // xrTableCell33
            //
            this.xrTableCell33.Dpi = 254F;
            this.xrTableCell33.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Formula]")});
            this.xrTableCell33.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell33.Multiline = true;
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTableCell33.StylePriority.UseFont = false;
            this.xrTableCell33.StylePriority.UsePadding = false;
            this.xrTableCell33.Text = "iceFormulaTableCell";
            this.xrTableCell33.Weight = 0.4955243734441261D;
            //
            // xrTableCell5
            //
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceName]")});
            this.xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell5.Multiline = true;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.StylePriority.UsePadding = false;
            this.xrTableCell5.Text = "iceResourceNameableCell";
            this.xrTableCell5.Weight = 0.35394599153769035D;
            //
            // iceResourceUnitTableCell
            //
            this.iceResourceUnitTableCell.Dpi = 254F;
            this.iceResourceUnitTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceUnit]")});
            this.iceResourceUnitTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceResourceUnitTableCell.Multiline = true;
            this.iceResourceUnitTableCell.Name = "iceResourceUnitTableCell";
            this.iceResourceUnitTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceResourceUnitTableCell.StylePriority.UseFont = false;
            this.iceResourceUnitTableCell.StylePriority.UsePadding = false;
            this.iceResourceUnitTableCell.Text = "iceResourceUnitTableCell";
            this.iceResourceUnitTableCell.Weight = 0.1858216410216075D;
            //
            // iceResourceQuantityTableCell
            //
            this.iceResourceQuantityTableCell.Dpi = 254F;
            this.iceResourceQuantityTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Quantity]")});
            this.iceResourceQuantityTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceResourceQuantityTableCell.Multiline = true;
            this.iceResourceQuantityTableCell.Name = "iceResourceQuantityTableCell";
            this.iceResourceQuantityTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceResourceQuantityTableCell.StylePriority.UseFont = false;
            this.iceResourceQuantityTableCell.StylePriority.UsePadding = false;
            this.iceResourceQuantityTableCell.StylePriority.UseTextAlignment = false;
            this.iceResourceQuantityTableCell.Text = "iceResourceQuantityTableCell";
            this.iceResourceQuantityTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceResourceQuantityTableCell.TextFormatString = "{0:N3}";
            this.iceResourceQuantityTableCell.Weight = 0.31855139062328064D;
            //
            // iceProductionTableCell
            //
            this.iceProductionTableCell.Dpi = 254F;
            this.iceProductionTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Production]")});
            this.iceProductionTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceProductionTableCell.Multiline = true;
            this.iceProductionTableCell.Name = "iceProductionTableCell";
            this.iceProductionTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceProductionTableCell.StylePriority.UseFont = false;
            this.iceProductionTableCell.StylePriority.UsePadding = false;
            this.iceProductionTableCell.StylePriority.UseTextAlignment = false;
            this.iceProductionTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceProductionTableCell.TextFormatString = "{0:N3}";
            this.iceProductionTableCell.Weight = 0.31855137790694016D;
            //
            // iceNumberTableCell
            //
            this.iceNumberTableCell.Dpi = 254F;
            this.iceNumberTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Number]")});
            this.iceNumberTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceNumberTableCell.Multiline = true;
            this.iceNumberTableCell.Name = "iceNumberTableCell";
            this.iceNumberTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceNumberTableCell.StylePriority.UseFont = false;
            this.iceNumberTableCell.StylePriority.UsePadding = false;
            this.iceNumberTableCell.StylePriority.UseTextAlignment = false;
            this.iceNumberTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceNumberTableCell.TextFormatString = "{0:N3}";
            this.iceNumberTableCell.Weight = 0.31855138884635825D;
            //
            // iceResourceRateTableCell
            //
            this.iceResourceRateTableCell.Dpi = 254F;
            this.iceResourceRateTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceRate]")});
            this.iceResourceRateTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceResourceRateTableCell.Multiline = true;
            this.iceResourceRateTableCell.Name = "iceResourceRateTableCell";
            this.iceResourceRateTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceResourceRateTableCell.StylePriority.UseFont = false;
            this.iceResourceRateTableCell.StylePriority.UsePadding = false;
            this.iceResourceRateTableCell.StylePriority.UseTextAlignment = false;
            this.iceResourceRateTableCell.Text = "iceResourceRateTableCell";
            this.iceResourceRateTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceResourceRateTableCell.TextFormatString = "{0:N3}";
            this.iceResourceRateTableCell.Weight = 0.3981892414551167D;
            //
            // iceLabourTableCell
            //
            this.iceLabourTableCell.Dpi = 254F;
            this.iceLabourTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[LabourTotal]")});
            this.iceLabourTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceLabourTableCell.Multiline = true;
            this.iceLabourTableCell.Name = "iceLabourTableCell";
            this.iceLabourTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceLabourTableCell.StylePriority.UseFont = false;
            this.iceLabourTableCell.StylePriority.UsePadding = false;
            this.iceLabourTableCell.StylePriority.UseTextAlignment = false;
            this.iceLabourTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceLabourTableCell.TextFormatString = "{0:N3}";
            this.iceLabourTableCell.Weight = 0.3539459815228547D;
            //
            // iceMaterialTableCell
            //
            this.iceMaterialTableCell.Dpi = 254F;
            this.iceMaterialTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MaterialTotal]")});
            this.iceMaterialTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceMaterialTableCell.Multiline = true;
            this.iceMaterialTableCell.Name = "iceMaterialTableCell";
            this.iceMaterialTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceMaterialTableCell.StylePriority.UseFont = false;
            this.iceMaterialTableCell.StylePriority.UsePadding = false;
            this.iceMaterialTableCell.StylePriority.UseTextAlignment = false;
            this.iceMaterialTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceMaterialTableCell.TextFormatString = "{0:N3}";
            this.iceMaterialTableCell.Weight = 0.35394597828852586D;
            //
            // icePlantTableCell
            //
            this.icePlantTableCell.Dpi = 254F;
            this.icePlantTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PlantTotal]")});
            this.icePlantTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.icePlantTableCell.Multiline = true;
            this.icePlantTableCell.Name = "icePlantTableCell";
            this.icePlantTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.icePlantTableCell.StylePriority.UseFont = false;
            this.icePlantTableCell.StylePriority.UsePadding = false;
            this.icePlantTableCell.StylePriority.UseTextAlignment = false;
            this.icePlantTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.icePlantTableCell.TextFormatString = "{0:N3}";
            this.icePlantTableCell.Weight = 0.3539459782885258D;
            //
            // iceSubcontractTableCell
            //
            this.iceSubcontractTableCell.Dpi = 254F;
            this.iceSubcontractTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SubcontractTotal]")});
            this.iceSubcontractTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceSubcontractTableCell.Multiline = true;
            this.iceSubcontractTableCell.Name = "iceSubcontractTableCell";
            this.iceSubcontractTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceSubcontractTableCell.StylePriority.UseFont = false;
            this.iceSubcontractTableCell.StylePriority.UsePadding = false;
            this.iceSubcontractTableCell.StylePriority.UseTextAlignment = false;
            this.iceSubcontractTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceSubcontractTableCell.TextFormatString = "{0:N3}";
            this.iceSubcontractTableCell.Weight = 0.35394599903067947D;
            //
            // iceOtherTableCell
            //
            this.iceOtherTableCell.Dpi = 254F;
            this.iceOtherTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OtherTotal]")});
            this.iceOtherTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceOtherTableCell.Multiline = true;
            this.iceOtherTableCell.Name = "iceOtherTableCell";
            this.iceOtherTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceOtherTableCell.StylePriority.UseFont = false;
            this.iceOtherTableCell.StylePriority.UsePadding = false;
            this.iceOtherTableCell.StylePriority.UseTextAlignment = false;
            this.iceOtherTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceOtherTableCell.TextFormatString = "{0:N3}";
            this.iceOtherTableCell.Weight = 0.353945984550308D;
            //
            // iceTotalTableCell
            //
            this.iceTotalTableCell.Dpi = 254F;
            this.iceTotalTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Total]")});
            this.iceTotalTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.iceTotalTableCell.Multiline = true;
            this.iceTotalTableCell.Name = "iceTotalTableCell";
            this.iceTotalTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.iceTotalTableCell.StylePriority.UseFont = false;
            this.iceTotalTableCell.StylePriority.UsePadding = false;
            this.iceTotalTableCell.StylePriority.UseTextAlignment = false;
            this.iceTotalTableCell.Text = "iceTotalTableCell";
            this.iceTotalTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.iceTotalTableCell.TextFormatString = "{0:N3}";
            this.iceTotalTableCell.Weight = 0.4424325291188569D;
            //
            // xrTable9
            //
            xrTable9.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTable9.Dpi = 254F;
            xrTable9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable9.Name = "xrTable9";
            xrTable9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable9.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow9});
            xrTable9.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable9.StylePriority.UseBorders = false;
            //
            // xrTableRow9
            //
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell56,
            this.xrTableCell57,
            this.summaryLabourSumTableCell,
            this.summaryMaterialSumTableCell,
            this.summaryPlantSumTableCell,
            this.summarySubcontractSumTableCell,
            this.summaryOtherSumTableCell,
            this.summaryTotalSumTableCell});
            this.xrTableRow9.Dpi = 254F;
            this.xrTableRow9.Name = "xrTableRow9";
            this.xrTableRow9.Weight = 1D;
            //
            // xrTableCell56
            //
            this.xrTableCell56.Dpi = 254F;
            this.xrTableCell56.Multiline = true;
            this.xrTableCell56.Name = "xrTableCell56";
            this.xrTableCell56.Weight = 0.8208469254186176D;
            //
            // xrTableCell57
            //
            this.xrTableCell57.Dpi = 254F;
            this.xrTableCell57.Multiline = true;
            this.xrTableCell57.Name = "xrTableCell57";
            this.xrTableCell57.Weight = 0.9576549076760498D;
            //
            // summaryLabourSumTableCell
            //
            this.summaryLabourSumTableCell.Dpi = 254F;
            this.summaryLabourSumTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Sum(Iif([IsSummaryLine] == False And [IsExcluded] == False, [LabourTotal], 0))")});
            this.summaryLabourSumTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.summaryLabourSumTableCell.Multiline = true;
            this.summaryLabourSumTableCell.Name = "summaryLabourSumTableCell";
            this.summaryLabourSumTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.summaryLabourSumTableCell.StylePriority.UseFont = false;
            this.summaryLabourSumTableCell.StylePriority.UsePadding = false;
            this.summaryLabourSumTableCell.StylePriority.UseTextAlignment = false;
            this.summaryLabourSumTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.summaryLabourSumTableCell.TextFormatString = "{0:N3}";
            this.summaryLabourSumTableCell.Weight = 0.19543973422729166D;
            //
            // summaryMaterialSumTableCell
            //
            this.summaryMaterialSumTableCell.Dpi = 254F;
            this.summaryMaterialSumTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Sum(Iif([IsSummaryLine] == False And [IsExcluded] == False, [MaterialTotal], 0))")});
            this.summaryMaterialSumTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.summaryMaterialSumTableCell.Multiline = true;
            this.summaryMaterialSumTableCell.Name = "summaryMaterialSumTableCell";
            this.summaryMaterialSumTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.summaryMaterialSumTableCell.StylePriority.UseFont = false;
            this.summaryMaterialSumTableCell.StylePriority.UsePadding = false;
            this.summaryMaterialSumTableCell.StylePriority.UseTextAlignment = false;
            this.summaryMaterialSumTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.summaryMaterialSumTableCell.TextFormatString = "{0:N3}";
            this.summaryMaterialSumTableCell.Weight = 0.195439740278079D;
            //
            // summaryPlantSumTableCell
            //
            this.summaryPlantSumTableCell.Dpi = 254F;
            this.summaryPlantSumTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Sum(Iif([IsSummaryLine] == False And [IsExcluded] == False, [PlantTotal], 0))")});
            this.summaryPlantSumTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.summaryPlantSumTableCell.Multiline = true;
            this.summaryPlantSumTableCell.Name = "summaryPlantSumTableCell";
            this.summaryPlantSumTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.summaryPlantSumTableCell.StylePriority.UseFont = false;
            this.summaryPlantSumTableCell.StylePriority.UsePadding = false;
            this.summaryPlantSumTableCell.StylePriority.UseTextAlignment = false;
            this.summaryPlantSumTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.summaryPlantSumTableCell.TextFormatString = "{0:N3}";
            this.summaryPlantSumTableCell.Weight = 0.1954397417907759D;
            //
            // summarySubcontractSumTableCell
            //
            this.summarySubcontractSumTableCell.Dpi = 254F;
            this.summarySubcontractSumTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Sum(Iif([IsSummaryLine] == False And [IsExcluded] == False, [SubcontractTotal], 0))")});
            this.summarySubcontractSumTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.summarySubcontractSumTableCell.Multiline = true;
            this.summarySubcontractSumTableCell.Name = "summarySubcontractSumTableCell";
            this.summarySubcontractSumTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.summarySubcontractSumTableCell.StylePriority.UseFont = false;
            this.summarySubcontractSumTableCell.StylePriority.UsePadding = false;
            this.summarySubcontractSumTableCell.StylePriority.UseTextAlignment = false;
            this.summarySubcontractSumTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.summarySubcontractSumTableCell.TextFormatString = "{0:N3}";
            this.summarySubcontractSumTableCell.Weight = 0.19543974027807903D;
            //
            // summaryOtherSumTableCell
            //
            this.summaryOtherSumTableCell.Dpi = 254F;
            this.summaryOtherSumTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Sum(Iif([IsSummaryLine] == False And [IsExcluded] == False, [OtherTotal], 0))\n")});
            this.summaryOtherSumTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.summaryOtherSumTableCell.Multiline = true;
            this.summaryOtherSumTableCell.Name = "summaryOtherSumTableCell";
            this.summaryOtherSumTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.summaryOtherSumTableCell.StylePriority.UseFont = false;
            this.summaryOtherSumTableCell.StylePriority.UsePadding = false;
            this.summaryOtherSumTableCell.StylePriority.UseTextAlignment = false;
            this.summaryOtherSumTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.summaryOtherSumTableCell.TextFormatString = "{0:N3}";
            this.summaryOtherSumTableCell.Weight = 0.19543974243907442D;
            //
            // summaryTotalSumTableCell
            //
            this.summaryTotalSumTableCell.Dpi = 254F;
            this.summaryTotalSumTableCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Sum(Iif([IsSummaryLine] == False And [IsExcluded] == False, [Total], 0))")});
            this.summaryTotalSumTableCell.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.summaryTotalSumTableCell.Multiline = true;
            this.summaryTotalSumTableCell.Name = "summaryTotalSumTableCell";
            this.summaryTotalSumTableCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.summaryTotalSumTableCell.StylePriority.UseFont = false;
            this.summaryTotalSumTableCell.StylePriority.UsePadding = false;
            this.summaryTotalSumTableCell.StylePriority.UseTextAlignment = false;
            this.summaryTotalSumTableCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.summaryTotalSumTableCell.TextFormatString = "{0:N3}";
            this.summaryTotalSumTableCell.Weight = 0.24429970646593363D;
            //
            // xrTable8
            //
            xrTable8.Dpi = 254F;
            xrTable8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable8.Name = "xrTable8";
            xrTable8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable8.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow8});
            xrTable8.SizeF = new System.Drawing.SizeF(3070F, 40F);
            //
            // xrTableRow8
            //
            this.xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell48,
            this.xrTableCell54,
            this.xrTableCell55});
            this.xrTableRow8.Dpi = 254F;
            this.xrTableRow8.Name = "xrTableRow8";
            this.xrTableRow8.Weight = 1D;
            //
            // xrTableCell48
            //
            this.xrTableCell48.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrTableCell48.Dpi = 254F;
            this.xrTableCell48.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell48.Multiline = true;
            this.xrTableCell48.Name = "xrTableCell48";
            this.xrTableCell48.StylePriority.UseBackColor = false;
            this.xrTableCell48.StylePriority.UseFont = false;
            this.xrTableCell48.Weight = 0.10749185546918992D;
            //
            // xrTableCell54
            //
            this.xrTableCell54.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrTableCell54.Dpi = 254F;
            this.xrTableCell54.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell54.Multiline = true;
            this.xrTableCell54.Name = "xrTableCell54";
            this.xrTableCell54.StylePriority.UseBackColor = false;
            this.xrTableCell54.StylePriority.UseFont = false;
            this.xrTableCell54.Text = "Resource List";
            this.xrTableCell54.Weight = 1.8925081445308103D;
            //
            // xrTableCell55
            //
            this.xrTableCell55.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrTableCell55.Dpi = 254F;
            this.xrTableCell55.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell55.Multiline = true;
            this.xrTableCell55.Name = "xrTableCell55";
            this.xrTableCell55.StylePriority.UseBackColor = false;
            this.xrTableCell55.StylePriority.UseFont = false;
            this.xrTableCell55.Weight = 1D;
            //
            // xrTable3
            //
            xrTable3.Dpi = 254F;
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 60.00001F);
            xrTable3.Name = "xrTable3";
            xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            xrTable3.SizeF = new System.Drawing.SizeF(3070F, 40F);
            //
            // xrTableRow3
            //
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell12,
            this.xrTableCell24,
            this.xrTableCell18,
            this.xrTableCell17,
            this.xrTableCell19,
            this.xrTableCell23,
            this.xrTableCell13,
            this.xrTableCell20,
            this.xrTableCell16,
            this.xrTableCell25,
            this.xrTableCell21,
            this.xrTableCell14,
            this.xrTableCell22,
            this.xrTableCell15,
            this.xrTableCell26});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 2D;
            //
            // xrTableCell12
            //
            this.xrTableCell12.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell12.Dpi = 254F;
            this.xrTableCell12.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell12.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell12.Multiline = true;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseBackColor = false;
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.StylePriority.UseForeColor = false;
            this.xrTableCell12.Text = "Line #";
            this.xrTableCell12.Weight = 0.10032573589336502D;
            //
            // xrTableCell24
            //
            this.xrTableCell24.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell24.Dpi = 254F;
            this.xrTableCell24.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell24.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell24.Multiline = true;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.StylePriority.UseBackColor = false;
            this.xrTableCell24.StylePriority.UseFont = false;
            this.xrTableCell24.StylePriority.UseForeColor = false;
            this.xrTableCell24.Text = "Description";
            this.xrTableCell24.Weight = 0.3283387562807373D;
            //
            // xrTableCell18
            //
            this.xrTableCell18.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell18.Dpi = 254F;
            this.xrTableCell18.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell18.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell18.Multiline = true;
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.StylePriority.UseBackColor = false;
            this.xrTableCell18.StylePriority.UseFont = false;
            this.xrTableCell18.StylePriority.UseForeColor = false;
            this.xrTableCell18.Text = "Formula";
            this.xrTableCell18.Weight = 0.2553745843099034D;
            //
            // xrTableCell17
            //
            this.xrTableCell17.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell17.Dpi = 254F;
            this.xrTableCell17.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell17.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell17.Multiline = true;
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.StylePriority.UseBackColor = false;
            this.xrTableCell17.StylePriority.UseFont = false;
            this.xrTableCell17.StylePriority.UseForeColor = false;
            this.xrTableCell17.Text = "Resource\r\n";
            this.xrTableCell17.Weight = 0.18241042407260497D;
            //
            // xrTableCell19
            //
            this.xrTableCell19.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell19.Dpi = 254F;
            this.xrTableCell19.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell19.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell19.Multiline = true;
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.StylePriority.UseBackColor = false;
            this.xrTableCell19.StylePriority.UseFont = false;
            this.xrTableCell19.StylePriority.UseForeColor = false;
            this.xrTableCell19.Text = "Unit";
            this.xrTableCell19.Weight = 0.09576547299950872D;
            //
            // xrTableCell23
            //
            this.xrTableCell23.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell23.Dpi = 254F;
            this.xrTableCell23.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell23.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell23.Multiline = true;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.StylePriority.UseBackColor = false;
            this.xrTableCell23.StylePriority.UseFont = false;
            this.xrTableCell23.StylePriority.UseForeColor = false;
            this.xrTableCell23.StylePriority.UseTextAlignment = false;
            this.xrTableCell23.Text = "Quantity";
            this.xrTableCell23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell23.Weight = 0.16416937837993936D;
            //
            // xrTableCell13
            //
            this.xrTableCell13.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell13.Dpi = 254F;
            this.xrTableCell13.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell13.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell13.Multiline = true;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.StylePriority.UseBackColor = false;
            this.xrTableCell13.StylePriority.UseFont = false;
            this.xrTableCell13.StylePriority.UseForeColor = false;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Text = "Production";
            this.xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell13.Weight = 0.1641693674898024D;
            //
            // xrTableCell20
            //
            this.xrTableCell20.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell20.Dpi = 254F;
            this.xrTableCell20.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell20.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell20.Multiline = true;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.StylePriority.UseBackColor = false;
            this.xrTableCell20.StylePriority.UseFont = false;
            this.xrTableCell20.StylePriority.UseForeColor = false;
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            this.xrTableCell20.Text = "Number";
            this.xrTableCell20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell20.Weight = 0.1641693797395573D;
            //
            // xrTableCell16
            //
            this.xrTableCell16.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell16.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell16.Multiline = true;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseBackColor = false;
            this.xrTableCell16.StylePriority.UseFont = false;
            this.xrTableCell16.StylePriority.UseForeColor = false;
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.Text = "Rate";
            this.xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell16.Weight = 0.20521172475430402D;
            //
            // xrTableCell25
            //
            this.xrTableCell25.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell25.Dpi = 254F;
            this.xrTableCell25.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell25.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell25.Multiline = true;
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.StylePriority.UseBackColor = false;
            this.xrTableCell25.StylePriority.UseFont = false;
            this.xrTableCell25.StylePriority.UseForeColor = false;
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            this.xrTableCell25.Text = "Labour";
            this.xrTableCell25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell25.Weight = 0.182410420480683D;
            //
            // xrTableCell21
            //
            this.xrTableCell21.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell21.Dpi = 254F;
            this.xrTableCell21.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell21.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell21.Multiline = true;
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.StylePriority.UseBackColor = false;
            this.xrTableCell21.StylePriority.UseFont = false;
            this.xrTableCell21.StylePriority.UseForeColor = false;
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            this.xrTableCell21.Text = "Material";
            this.xrTableCell21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell21.Weight = 0.18241041881383177D;
            //
            // xrTableCell14
            //
            this.xrTableCell14.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell14.Dpi = 254F;
            this.xrTableCell14.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell14.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell14.Multiline = true;
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseBackColor = false;
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.StylePriority.UseForeColor = false;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "Plant";
            this.xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell14.Weight = 0.1824104268815482D;
            //
            // xrTableCell22
            //
            this.xrTableCell22.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell22.Dpi = 254F;
            this.xrTableCell22.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell22.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell22.Multiline = true;
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.StylePriority.UseBackColor = false;
            this.xrTableCell22.StylePriority.UseFont = false;
            this.xrTableCell22.StylePriority.UseForeColor = false;
            this.xrTableCell22.StylePriority.UseTextAlignment = false;
            this.xrTableCell22.Text = "Subcontract";
            this.xrTableCell22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell22.Weight = 0.1824104353526505D;
            //
            // xrTableCell15
            //
            this.xrTableCell15.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell15.Dpi = 254F;
            this.xrTableCell15.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell15.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell15.Multiline = true;
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.StylePriority.UseBackColor = false;
            this.xrTableCell15.StylePriority.UseFont = false;
            this.xrTableCell15.StylePriority.UseForeColor = false;
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Text = "Other";
            this.xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell15.Weight = 0.18241042204091834D;
            //
            // xrTableCell26
            //
            this.xrTableCell26.BackColor = System.Drawing.Color.FromArgb(230,230,255);
            this.xrTableCell26.Dpi = 254F;
            this.xrTableCell26.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell26.ForeColor = System.Drawing.Color.DarkBlue;
            this.xrTableCell26.Multiline = true;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTableCell26.StylePriority.UseBackColor = false;
            this.xrTableCell26.StylePriority.UseFont = false;
            this.xrTableCell26.StylePriority.UseForeColor = false;
            this.xrTableCell26.StylePriority.UsePadding = false;
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.Text = "Total";
            this.xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell26.Weight = 0.2280130525106457D;
            //
            // xrTable13
            //
            xrTable13.BackColor = System.Drawing.Color.FromArgb(238, 221, 238);
            xrTable13.Dpi = 254F;
            xrTable13.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            xrTable13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80F);
            xrTable13.Name = "xrTable13";
            xrTable13.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            xrTable13.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow14});
            xrTable13.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable13.StylePriority.UseBackColor = false;
            xrTable13.StylePriority.UseFont = false;
            xrTable13.StylePriority.UsePadding = false;
            xrTable13.StylePriority.UseTextAlignment = false;
            xrTable13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrTableRow14
            //
            this.xrTableRow14.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell81,
            this.xrTableCell104,
            this.xrTableCell105,
            this.xrTableCell106,
            this.xrTableCell107,
            this.xrTableCell108,
            this.xrTableCell109,
            this.xrTableCell110,
            this.xrTableCell111,
            this.xrTableCell112,
            this.xrTableCell113,
            this.xrTableCell114,
            this.xrTableCell115,
            this.xrTableCell116,
            this.xrTableCell117});
            this.xrTableRow14.Dpi = 254F;
            this.xrTableRow14.Name = "xrTableRow14";
            this.xrTableRow14.Weight = 1D;
            //
            // xrTableCell81
            //
            this.xrTableCell81.Dpi = 254F;
            this.xrTableCell81.Font = new DevExpress.Drawing.DXFont("Wingdings", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(2)))});
            this.xrTableCell81.Name = "xrTableCell81";
            this.xrTableCell81.StylePriority.UseFont = false;
            this.xrTableCell81.Text = "Ç";
            this.xrTableCell81.Weight = 0.11913357125292622D;
            //
            // xrTableCell104
            //
            this.xrTableCell104.Dpi = 254F;
            this.xrTableCell104.Font = new DevExpress.Drawing.DXFont("Arial", 6F);
            this.xrTableCell104.Name = "xrTableCell104";
            this.xrTableCell104.StylePriority.UseFont = false;
            this.xrTableCell104.Text = "Estimate for [ResourceName]";
            this.xrTableCell104.Weight = 0.3898916939966086D;
            //
            // xrTableCell105
            //
            this.xrTableCell105.Dpi = 254F;
            this.xrTableCell105.Name = "xrTableCell105";
            this.xrTableCell105.Weight = 0.30324909196433614D;
            //
            // xrTableCell106
            //
            this.xrTableCell106.Dpi = 254F;
            this.xrTableCell106.Name = "xrTableCell106";
            this.xrTableCell106.Weight = 0.21660649819494585D;
            //
            // xrTableCell107
            //
            this.xrTableCell107.Dpi = 254F;
            this.xrTableCell107.Name = "xrTableCell107";
            this.xrTableCell107.Weight = 0.11371841155234658D;
            //
            // xrTableCell108
            //
            this.xrTableCell108.Dpi = 254F;
            this.xrTableCell108.Name = "xrTableCell108";
            this.xrTableCell108.Weight = 0.19494584837545123D;
            //
            // xrTableCell109
            //
            this.xrTableCell109.Dpi = 254F;
            this.xrTableCell109.Name = "xrTableCell109";
            this.xrTableCell109.Weight = 0.19494584837545129D;
            //
            // xrTableCell110
            //
            this.xrTableCell110.Dpi = 254F;
            this.xrTableCell110.Name = "xrTableCell110";
            this.xrTableCell110.Weight = 0.19494584837545123D;
            //
            // xrTableCell111
            //
            this.xrTableCell111.Dpi = 254F;
            this.xrTableCell111.Name = "xrTableCell111";
            this.xrTableCell111.Weight = 0.243682309092167D;
            //
            // xrTableCell112
            //
            this.xrTableCell112.Dpi = 254F;
            this.xrTableCell112.Name = "xrTableCell112";
            this.xrTableCell112.Weight = 0.2166064957849385D;
            //
            // xrTableCell113
            //
            this.xrTableCell113.Dpi = 254F;
            this.xrTableCell113.Name = "xrTableCell113";
            this.xrTableCell113.Weight = 0.2166064804641778D;
            //
            // xrTableCell114
            //
            this.xrTableCell114.Dpi = 254F;
            this.xrTableCell114.Name = "xrTableCell114";
            this.xrTableCell114.Weight = 0.2166065052528244D;
            //
            // xrTableCell115
            //
            this.xrTableCell115.Dpi = 254F;
            this.xrTableCell115.Name = "xrTableCell115";
            this.xrTableCell115.Weight = 0.21660649578493857D;
            //
            // xrTableCell116
            //
            this.xrTableCell116.Dpi = 254F;
            this.xrTableCell116.Name = "xrTableCell116";
            this.xrTableCell116.Weight = 0.21660649578493846D;
            //
            // xrTableCell117
            //
            this.xrTableCell117.Dpi = 254F;
            this.xrTableCell117.Name = "xrTableCell117";
            this.xrTableCell117.Weight = 0.270758153040917D;
            //
            // xrTable12
            //
            xrTable12.BackColor = System.Drawing.Color.FromArgb(238, 221, 238);
            xrTable12.Dpi = 254F;
            xrTable12.Font = new DevExpress.Drawing.DXFont("Arial", 6F);
            xrTable12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable12.Name = "xrTable12";
            xrTable12.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            xrTable12.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow13});
            xrTable12.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable12.StylePriority.UseBackColor = false;
            xrTable12.StylePriority.UseFont = false;
            xrTable12.StylePriority.UsePadding = false;
            xrTable12.StylePriority.UseTextAlignment = false;
            xrTable12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrTableRow13
            //
            this.xrTableRow13.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell78,
            this.xrTableCell79,
            this.xrTableCell91,
            this.xrTableCell92,
            this.xrTableCell93,
            this.xrTableCell94,
            this.xrTableCell95,
            this.xrTableCell96,
            this.xrTableCell97,
            this.xrTableCell98,
            this.xrTableCell99,
            this.xrTableCell100,
            this.xrTableCell101,
            this.xrTableCell102,
            this.xrTableCell103});
            this.xrTableRow13.Dpi = 254F;
            this.xrTableRow13.Name = "xrTableRow13";
            this.xrTableRow13.Weight = 1D;
            //
            // xrTableCell78
            //
            this.xrTableCell78.Dpi = 254F;
            this.xrTableCell78.Font = new DevExpress.Drawing.DXFont("Wingdings", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(2)))});
            this.xrTableCell78.Name = "xrTableCell78";
            this.xrTableCell78.StylePriority.UseFont = false;
            this.xrTableCell78.Text = "É";
            this.xrTableCell78.Weight = 0.11913357125292622D;
            //
            // xrTableCell79
            //
            this.xrTableCell79.Dpi = 254F;
            this.xrTableCell79.Name = "xrTableCell79";
            this.xrTableCell79.Text = "Estimate for [Comparisons.Quoters.IndependentCostEstimateItems.ResourceName]";
            this.xrTableCell79.Weight = 0.3898916939966086D;
            //
            // xrTableCell91
            //
            this.xrTableCell91.Dpi = 254F;
            this.xrTableCell91.Name = "xrTableCell91";
            this.xrTableCell91.Weight = 0.30324909196433597D;
            //
            // xrTableCell92
            //
            this.xrTableCell92.Dpi = 254F;
            this.xrTableCell92.Name = "xrTableCell92";
            this.xrTableCell92.Weight = 0.21660649819494582D;
            //
            // xrTableCell93
            //
            this.xrTableCell93.Dpi = 254F;
            this.xrTableCell93.Name = "xrTableCell93";
            this.xrTableCell93.Weight = 0.11371841155234656D;
            //
            // xrTableCell94
            //
            this.xrTableCell94.Dpi = 254F;
            this.xrTableCell94.Name = "xrTableCell94";
            this.xrTableCell94.Weight = 0.19494584837545123D;
            //
            // xrTableCell95
            //
            this.xrTableCell95.Dpi = 254F;
            this.xrTableCell95.Name = "xrTableCell95";
            this.xrTableCell95.Weight = 0.19494584837545126D;
            //
            // xrTableCell96
            //
            this.xrTableCell96.Dpi = 254F;
            this.xrTableCell96.Name = "xrTableCell96";
            this.xrTableCell96.Weight = 0.1949458483754512D;
            //
            // xrTableCell97
            //
            this.xrTableCell97.Dpi = 254F;
            this.xrTableCell97.Name = "xrTableCell97";
            this.xrTableCell97.Weight = 0.24368230633787302D;
            //
            // xrTableCell98
            //
            this.xrTableCell98.Dpi = 254F;
            this.xrTableCell98.Name = "xrTableCell98";
            this.xrTableCell98.Weight = 0.21660650232638698D;
            //
            // xrTableCell99
            //
            this.xrTableCell99.Dpi = 254F;
            this.xrTableCell99.Name = "xrTableCell99";
            this.xrTableCell99.Weight = 0.21660649130921072D;
            //
            // xrTableCell100
            //
            this.xrTableCell100.Dpi = 254F;
            this.xrTableCell100.Name = "xrTableCell100";
            this.xrTableCell100.Weight = 0.21660649130921072D;
            //
            // xrTableCell101
            //
            this.xrTableCell101.Dpi = 254F;
            this.xrTableCell101.Name = "xrTableCell101";
            this.xrTableCell101.Weight = 0.2166065078349751D;
            //
            // xrTableCell102
            //
            this.xrTableCell102.Dpi = 254F;
            this.xrTableCell102.Name = "xrTableCell102";
            this.xrTableCell102.Weight = 0.21660649130921075D;
            //
            // xrTableCell103
            //
            this.xrTableCell103.Dpi = 254F;
            this.xrTableCell103.Name = "xrTableCell103";
            this.xrTableCell103.Weight = 0.2707581447780347D;
            //
            // xrTable7
            //
            xrTable7.BackColor = System.Drawing.Color.Transparent;
            xrTable7.Dpi = 254F;
            xrTable7.ForeColor = System.Drawing.Color.Black;
            xrTable7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable7.Name = "xrTable7";
            xrTable7.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow7});
            xrTable7.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable7.StyleName = "ColumnHeaders";
            xrTable7.StylePriority.UseBackColor = false;
            xrTable7.StylePriority.UseForeColor = false;
            //
            // xrTableRow7
            //
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell42,
            this.xrTableCell53,
            this.xrRlResourceTypeTableCell123,
            this.xrRlResourceNameTableCell124,
            this.xrRlUnitTableCell125,
            this.xrRlQuantityTableCell126,
            this.xrTableCell127,
            this.xrTableCell128,
            this.xrRlRateTableCell129,
            this.xrTableCell130,
            this.xrTableCell131,
            this.xrTableCell132,
            this.xrTableCell133,
            this.xrTableCell134,
            this.xrRlTotalTableCell135});
            this.xrTableRow7.Dpi = 254F;
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.Weight = 1D;
            //
            // xrTableCell42
            //
            this.xrTableCell42.Dpi = 254F;
            this.xrTableCell42.Name = "xrTableCell42";
            this.xrTableCell42.Weight = 0.10410094453025126D;
            //
            // xrTableCell53
            //
            this.xrTableCell53.Dpi = 254F;
            this.xrTableCell53.Name = "xrTableCell53";
            this.xrTableCell53.Weight = 0.34069400446715986D;
            //
            // xrRlResourceTypeTableCell123
            //
            this.xrRlResourceTypeTableCell123.Dpi = 254F;
            this.xrRlResourceTypeTableCell123.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceType]")});
            this.xrRlResourceTypeTableCell123.Name = "xrRlResourceTypeTableCell123";
            this.xrRlResourceTypeTableCell123.Weight = 0.2649842316300453D;
            //
            // xrRlResourceNameTableCell124
            //
            this.xrRlResourceNameTableCell124.Dpi = 254F;
            this.xrRlResourceNameTableCell124.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]")});
            this.xrRlResourceNameTableCell124.Name = "xrRlResourceNameTableCell124";
            this.xrRlResourceNameTableCell124.Weight = 0.18927444911380265D;
            //
            // xrRlUnitTableCell125
            //
            this.xrRlUnitTableCell125.Dpi = 254F;
            this.xrRlUnitTableCell125.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Unit]")});
            this.xrRlUnitTableCell125.Name = "xrRlUnitTableCell125";
            this.xrRlUnitTableCell125.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrRlUnitTableCell125.StylePriority.UsePadding = false;
            this.xrRlUnitTableCell125.Weight = 0.09936908249740511D;
            //
            // xrRlQuantityTableCell126
            //
            this.xrRlQuantityTableCell126.Dpi = 254F;
            this.xrRlQuantityTableCell126.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Quantity]")});
            this.xrRlQuantityTableCell126.Name = "xrRlQuantityTableCell126";
            this.xrRlQuantityTableCell126.StylePriority.UseTextAlignment = false;
            this.xrRlQuantityTableCell126.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrRlQuantityTableCell126.TextFormatString = "{0:N3}";
            this.xrRlQuantityTableCell126.Weight = 0.1703470054049279D;
            //
            // xrTableCell127
            //
            this.xrTableCell127.Dpi = 254F;
            this.xrTableCell127.Name = "xrTableCell127";
            this.xrTableCell127.StylePriority.UseTextAlignment = false;
            this.xrTableCell127.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell127.Weight = 0.1703470069876153D;
            //
            // xrTableCell128
            //
            this.xrTableCell128.Dpi = 254F;
            this.xrTableCell128.Name = "xrTableCell128";
            this.xrTableCell128.Weight = 0.17034700174712872D;
            //
            // xrRlRateTableCell129
            //
            this.xrRlRateTableCell129.Dpi = 254F;
            this.xrRlRateTableCell129.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Rate]")});
            this.xrRlRateTableCell129.Name = "xrRlRateTableCell129";
            this.xrRlRateTableCell129.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrRlRateTableCell129.StylePriority.UsePadding = false;
            this.xrRlRateTableCell129.StylePriority.UseTextAlignment = false;
            this.xrRlRateTableCell129.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrRlRateTableCell129.TextFormatString = "{0:N3}";
            this.xrRlRateTableCell129.Weight = 0.2129337496671046D;
            //
            // xrTableCell130
            //
            this.xrTableCell130.Dpi = 254F;
            this.xrTableCell130.Name = "xrTableCell130";
            this.xrTableCell130.Weight = 0.1892744508685054D;
            //
            // xrTableCell131
            //
            this.xrTableCell131.Dpi = 254F;
            this.xrTableCell131.Name = "xrTableCell131";
            this.xrTableCell131.Weight = 0.18927446100270023D;
            //
            // xrTableCell132
            //
            this.xrTableCell132.Dpi = 254F;
            this.xrTableCell132.Name = "xrTableCell132";
            this.xrTableCell132.Weight = 0.18927444656220577D;
            //
            // xrTableCell133
            //
            this.xrTableCell133.Dpi = 254F;
            this.xrTableCell133.Name = "xrTableCell133";
            this.xrTableCell133.StylePriority.UseTextAlignment = false;
            this.xrTableCell133.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell133.Weight = 0.18927443629624427D;
            //
            // xrTableCell134
            //
            this.xrTableCell134.Dpi = 254F;
            this.xrTableCell134.Multiline = true;
            this.xrTableCell134.Name = "xrTableCell134";
            this.xrTableCell134.StylePriority.UseTextAlignment = false;
            this.xrTableCell134.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell134.Weight = 0.18927443629624427D;
            //
            // xrRlTotalTableCell135
            //
            this.xrRlTotalTableCell135.Dpi = 254F;
            this.xrRlTotalTableCell135.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Total]")});
            this.xrRlTotalTableCell135.Multiline = true;
            this.xrRlTotalTableCell135.Name = "xrRlTotalTableCell135";
            this.xrRlTotalTableCell135.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrRlTotalTableCell135.StylePriority.UsePadding = false;
            this.xrRlTotalTableCell135.StylePriority.UseTextAlignment = false;
            this.xrRlTotalTableCell135.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrRlTotalTableCell135.TextFormatString = "{0:N3}";
            this.xrRlTotalTableCell135.Weight = 0.23659304794140296D;
            //
            // xrTable6
            //
            xrTable6.Dpi = 254F;
            xrTable6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            xrTable6.Name = "xrTable6";
            xrTable6.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow6});
            xrTable6.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable6.StyleName = "ColumnHeaders";
            //
            // xrTableRow6
            //
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell35,
            this.xrTableCell36,
            this.xrTableCell38,
            this.xrTableCell39,
            this.xrTableCell40,
            this.xrTableCell41,
            this.xrTableCell49,
            this.xrTableCell50,
            this.xrTableCell51,
            this.xrTableCell52,
            this.xrTableCell118,
            this.xrTableCell119,
            this.xrTableCell120,
            this.xrTableCell121,
            this.xrTableCell122});
            this.xrTableRow6.Dpi = 254F;
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Weight = 1D;
            //
            // xrTableCell35
            //
            this.xrTableCell35.Dpi = 254F;
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.Weight = 0.10410094453025126D;
            //
            // xrTableCell36
            //
            this.xrTableCell36.Dpi = 254F;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.Weight = 0.34069400446715986D;
            //
            // xrTableCell38
            //
            this.xrTableCell38.Dpi = 254F;
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell38.StylePriority.UsePadding = false;
            this.xrTableCell38.Text = "Type";
            this.xrTableCell38.Weight = 0.2649842316300453D;
            //
            // xrTableCell39
            //
            this.xrTableCell39.Dpi = 254F;
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell39.StylePriority.UsePadding = false;
            this.xrTableCell39.Text = "Name";
            this.xrTableCell39.Weight = 0.18927444911380265D;
            //
            // xrTableCell40
            //
            this.xrTableCell40.Dpi = 254F;
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell40.StylePriority.UsePadding = false;
            this.xrTableCell40.Text = "Unit";
            this.xrTableCell40.Weight = 0.0993690824974051D;
            //
            // xrTableCell41
            //
            this.xrTableCell41.Dpi = 254F;
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell41.StylePriority.UsePadding = false;
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            this.xrTableCell41.Text = "Quantity";
            this.xrTableCell41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell41.Weight = 0.1703470054049279D;
            //
            // xrTableCell49
            //
            this.xrTableCell49.Dpi = 254F;
            this.xrTableCell49.Name = "xrTableCell49";
            this.xrTableCell49.StylePriority.UseTextAlignment = false;
            this.xrTableCell49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell49.Weight = 0.1703470069876153D;
            //
            // xrTableCell50
            //
            this.xrTableCell50.Dpi = 254F;
            this.xrTableCell50.Name = "xrTableCell50";
            this.xrTableCell50.Weight = 0.17034700174712872D;
            //
            // xrTableCell51
            //
            this.xrTableCell51.Dpi = 254F;
            this.xrTableCell51.Name = "xrTableCell51";
            this.xrTableCell51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell51.StylePriority.UsePadding = false;
            this.xrTableCell51.StylePriority.UseTextAlignment = false;
            this.xrTableCell51.Text = "Rate";
            this.xrTableCell51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell51.Weight = 0.2129337496671046D;
            //
            // xrTableCell52
            //
            this.xrTableCell52.Dpi = 254F;
            this.xrTableCell52.Name = "xrTableCell52";
            this.xrTableCell52.Weight = 0.1892744508685054D;
            //
            // xrTableCell118
            //
            this.xrTableCell118.Dpi = 254F;
            this.xrTableCell118.Name = "xrTableCell118";
            this.xrTableCell118.Weight = 0.18927446100270023D;
            //
            // xrTableCell119
            //
            this.xrTableCell119.Dpi = 254F;
            this.xrTableCell119.Name = "xrTableCell119";
            this.xrTableCell119.Weight = 0.18927444656220577D;
            //
            // xrTableCell120
            //
            this.xrTableCell120.Dpi = 254F;
            this.xrTableCell120.Name = "xrTableCell120";
            this.xrTableCell120.StylePriority.UseTextAlignment = false;
            this.xrTableCell120.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell120.Weight = 0.18927443629624427D;
            //
            // xrTableCell121
            //
            this.xrTableCell121.Dpi = 254F;
            this.xrTableCell121.Multiline = true;
            this.xrTableCell121.Name = "xrTableCell121";
            this.xrTableCell121.StylePriority.UseTextAlignment = false;
            this.xrTableCell121.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell121.Weight = 0.18927443629624427D;
            //
            // xrTableCell122
            //
            this.xrTableCell122.Dpi = 254F;
            this.xrTableCell122.Multiline = true;
            this.xrTableCell122.Name = "xrTableCell122";
            this.xrTableCell122.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTableCell122.StylePriority.UsePadding = false;
            this.xrTableCell122.StylePriority.UseTextAlignment = false;
            this.xrTableCell122.Text = "Total";
            this.xrTableCell122.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell122.Weight = 0.23659304794140296D;
            //
            // xrTable10
            //
            xrTable10.Dpi = 254F;
            xrTable10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            xrTable10.Name = "xrTable10";
            xrTable10.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow11});
            xrTable10.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable10.StyleName = "ColumnHeaders";
            //
            // xrTableRow11
            //
            this.xrTableRow11.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell43,
            this.xrTableCell44,
            this.xrTableCell58,
            this.xrTableCell59,
            this.xrTableCell60,
            this.xrTableCell62,
            this.xrTableCell63,
            this.xrTableCell65,
            this.xrTableCell66,
            this.xrTableCell67,
            this.xrTableCell68,
            this.xrTableCell69,
            this.xrTableCell70,
            this.xrTableCell71,
            this.xrTableCell73});
            this.xrTableRow11.Dpi = 254F;
            this.xrTableRow11.Name = "xrTableRow11";
            this.xrTableRow11.Weight = 1D;
            //
            // xrTableCell43
            //
            this.xrTableCell43.Dpi = 254F;
            this.xrTableCell43.Name = "xrTableCell43";
            this.xrTableCell43.Weight = 0.10410094453025126D;
            //
            // xrTableCell44
            //
            this.xrTableCell44.Dpi = 254F;
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.Weight = 0.34069400446715986D;
            //
            // xrTableCell58
            //
            this.xrTableCell58.Dpi = 254F;
            this.xrTableCell58.Name = "xrTableCell58";
            this.xrTableCell58.Weight = 0.2649842316300453D;
            //
            // xrTableCell59
            //
            this.xrTableCell59.Dpi = 254F;
            this.xrTableCell59.Name = "xrTableCell59";
            this.xrTableCell59.Weight = 0.18927444911380265D;
            //
            // xrTableCell60
            //
            this.xrTableCell60.Dpi = 254F;
            this.xrTableCell60.Name = "xrTableCell60";
            this.xrTableCell60.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell60.StylePriority.UsePadding = false;
            this.xrTableCell60.Text = "Unit";
            this.xrTableCell60.Weight = 0.0993690824974051D;
            //
            // xrTableCell62
            //
            this.xrTableCell62.Dpi = 254F;
            this.xrTableCell62.Name = "xrTableCell62";
            this.xrTableCell62.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell62.StylePriority.UsePadding = false;
            this.xrTableCell62.StylePriority.UseTextAlignment = false;
            this.xrTableCell62.Text = "Quantity";
            this.xrTableCell62.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell62.Weight = 0.1703470054049279D;
            //
            // xrTableCell63
            //
            this.xrTableCell63.Dpi = 254F;
            this.xrTableCell63.Name = "xrTableCell63";
            this.xrTableCell63.StylePriority.UseTextAlignment = false;
            this.xrTableCell63.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell63.Weight = 0.1703470069876153D;
            //
            // xrTableCell65
            //
            this.xrTableCell65.Dpi = 254F;
            this.xrTableCell65.Name = "xrTableCell65";
            this.xrTableCell65.Weight = 0.17034700174712872D;
            //
            // xrTableCell66
            //
            this.xrTableCell66.Dpi = 254F;
            this.xrTableCell66.Name = "xrTableCell66";
            this.xrTableCell66.Weight = 0.2129337496671046D;
            //
            // xrTableCell67
            //
            this.xrTableCell67.Dpi = 254F;
            this.xrTableCell67.Name = "xrTableCell67";
            this.xrTableCell67.Weight = 0.1892744508685054D;
            //
            // xrTableCell68
            //
            this.xrTableCell68.Dpi = 254F;
            this.xrTableCell68.Name = "xrTableCell68";
            this.xrTableCell68.Weight = 0.18927446100270023D;
            //
            // xrTableCell69
            //
            this.xrTableCell69.Dpi = 254F;
            this.xrTableCell69.Name = "xrTableCell69";
            this.xrTableCell69.Weight = 0.18927444656220577D;
            //
            // xrTableCell70
            //
            this.xrTableCell70.Dpi = 254F;
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell70.StylePriority.UseTextAlignment = false;
            this.xrTableCell70.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell70.Weight = 0.18927443629624427D;
            //
            // xrTableCell71
            //
            this.xrTableCell71.Dpi = 254F;
            this.xrTableCell71.Multiline = true;
            this.xrTableCell71.Name = "xrTableCell71";
            this.xrTableCell71.StylePriority.UseTextAlignment = false;
            this.xrTableCell71.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell71.Weight = 0.18927443629624427D;
            //
            // xrTableCell73
            //
            this.xrTableCell73.Dpi = 254F;
            this.xrTableCell73.Multiline = true;
            this.xrTableCell73.Name = "xrTableCell73";
            this.xrTableCell73.StylePriority.UseTextAlignment = false;
            this.xrTableCell73.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell73.Weight = 0.23659304794140296D;
            //
            // xrTable11
            //
            xrTable11.Dpi = 254F;
            xrTable11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable11.Name = "xrTable11";
            xrTable11.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow12});
            xrTable11.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable11.StyleName = "GroupHeader";
            //
            // xrTableRow12
            //
            this.xrTableRow12.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCell6,
            this.xrTableCell45,
            this.xrTableCell46,
            this.xrTableCell47,
            this.xrTableCell8,
            this.xrTableCell9,
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell28,
            this.xrTableCell29,
            this.xrTableCell30,
            this.xrTableCell31,
            this.xrTableCell32,
            this.xrTableCell34});
            this.xrTableRow12.Dpi = 254F;
            this.xrTableRow12.Name = "xrTableRow12";
            this.xrTableRow12.Weight = 1D;
            //
            // xrTableCell4
            //
            this.xrTableCell4.Dpi = 254F;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseForeColor = false;
            this.xrTableCell4.Weight = 0.14192808539257554D;
            //
            // xrTableCell6
            //
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseForeColor = false;
            this.xrTableCell6.Text = "Unit Summary";
            this.xrTableCell6.Weight = 0.46449191474733087D;
            //
            // xrTableCell45
            //
            this.xrTableCell45.Dpi = 254F;
            this.xrTableCell45.Name = "xrTableCell45";
            this.xrTableCell45.StylePriority.UseForeColor = false;
            this.xrTableCell45.Weight = 0.3612714872283293D;
            //
            // xrTableCell46
            //
            this.xrTableCell46.Dpi = 254F;
            this.xrTableCell46.Name = "xrTableCell46";
            this.xrTableCell46.StylePriority.UseForeColor = false;
            this.xrTableCell46.Weight = 0.25805106012694634D;
            //
            // xrTableCell47
            //
            this.xrTableCell47.Dpi = 254F;
            this.xrTableCell47.Name = "xrTableCell47";
            this.xrTableCell47.StylePriority.UseForeColor = false;
            this.xrTableCell47.Weight = 0.13547681273944745D;
            //
            // xrTableCell8
            //
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseForeColor = false;
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell8.Weight = 0.23224596249446486D;
            //
            // xrTableCell9
            //
            this.xrTableCell9.Dpi = 254F;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseForeColor = false;
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell9.Weight = 0.2322459471420099D;
            //
            // xrTableCell10
            //
            this.xrTableCell10.Dpi = 254F;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseForeColor = false;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell10.Weight = 0.23224594754968508D;
            //
            // xrTableCell11
            //
            this.xrTableCell11.Dpi = 254F;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StylePriority.UseForeColor = false;
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell11.Weight = 0.29030745991432666D;
            //
            // xrTableCell28
            //
            this.xrTableCell28.Dpi = 254F;
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.StylePriority.UseForeColor = false;
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell28.Weight = 0.2580510569898352D;
            //
            // xrTableCell29
            //
            this.xrTableCell29.Dpi = 254F;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.StylePriority.UseForeColor = false;
            this.xrTableCell29.StylePriority.UseTextAlignment = false;
            this.xrTableCell29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell29.Weight = 0.25805106683370205D;
            //
            // xrTableCell30
            //
            this.xrTableCell30.Dpi = 254F;
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.StylePriority.UseForeColor = false;
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            this.xrTableCell30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell30.Weight = 0.25805106683370216D;
            //
            // xrTableCell31
            //
            this.xrTableCell31.Dpi = 254F;
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.StylePriority.UseForeColor = false;
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            this.xrTableCell31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell31.Weight = 0.25805105991067956D;
            //
            // xrTableCell32
            //
            this.xrTableCell32.Dpi = 254F;
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.StylePriority.UseForeColor = false;
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            this.xrTableCell32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell32.Weight = 0.25805105991067967D;
            //
            // xrTableCell34
            //
            this.xrTableCell34.Dpi = 254F;
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.StylePriority.UseForeColor = false;
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell34.Weight = 0.32256382665017785D;
            //
            // objectDataSource1
            //
            this.objectDataSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate.QuotationComparisonIndependentCostEstimateReportModel);
            this.objectDataSource1.Name = "objectDataSource1";
            //
            // TopMarginMain
            //
            this.TopMarginMain.Name = "TopMarginMain";
            //
            // BottomMarginMain
            //
            this.BottomMarginMain.Name = "BottomMarginMain";
            //
            // DetailMain
            //
            this.DetailMain.Name = "DetailMain";
            //
            // ComparisonDetailReport
            //
            this.ComparisonDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.ComparisonItem,
            this.QuotersDetailReport});
            this.ComparisonDetailReport.DataMember = "Comparisons";
            this.ComparisonDetailReport.DataSource = this.objectDataSource1;
            this.ComparisonDetailReport.Dpi = 254F;
            this.ComparisonDetailReport.Level = 0;
            this.ComparisonDetailReport.Name = "ComparisonDetailReport";
            //
            // ComparisonItem
            //
            this.ComparisonItem.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable4});
            this.ComparisonItem.Dpi = 254F;
            this.ComparisonItem.HeightF = 84.20843F;
            this.ComparisonItem.HierarchyPrintOptions.Indent = 50.8F;
            this.ComparisonItem.Name = "ComparisonItem";
            //
            // QuotersDetailReport
            //
            this.QuotersDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.QuoterDetail,
            this.IndependentCostEstimateItemsDetail,
            this.ResourceListDetailReport,
            this.PlaceholderDetailReport3,
            this.UnitSummariesDetailReport});
            this.QuotersDetailReport.DataMember = "Comparisons.Quoters";
            this.QuotersDetailReport.DataSource = this.objectDataSource1;
            this.QuotersDetailReport.Dpi = 254F;
            this.QuotersDetailReport.Level = 0;
            this.QuotersDetailReport.Name = "QuotersDetailReport";
            //
            // QuoterDetail
            //
            this.QuoterDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable1});
            this.QuoterDetail.Dpi = 254F;
            this.QuoterDetail.HeightF = 60.00007F;
            this.QuoterDetail.HierarchyPrintOptions.Indent = 50.8F;
            this.QuoterDetail.Name = "QuoterDetail";
            this.QuoterDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 254F);
            this.QuoterDetail.StylePriority.UsePadding = false;
            //
            // IndependentCostEstimateItemsDetail
            //
            this.IndependentCostEstimateItemsDetail.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.IndependentCostEstimateItemDetail,
            this.IndependentCostEstimateSummary,
            this.GroupResourceDetailReport});
            this.IndependentCostEstimateItemsDetail.DataMember = "Comparisons.Quoters.IndependentCostEstimateItems";
            this.IndependentCostEstimateItemsDetail.DataSource = this.objectDataSource1;
            this.IndependentCostEstimateItemsDetail.Dpi = 254F;
            this.IndependentCostEstimateItemsDetail.Level = 0;
            this.IndependentCostEstimateItemsDetail.Name = "IndependentCostEstimateItemsDetail";
            //
            // IndependentCostEstimateItemDetail
            //
            this.IndependentCostEstimateItemDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable2});
            this.IndependentCostEstimateItemDetail.Dpi = 254F;
            this.IndependentCostEstimateItemDetail.HeightF = 40F;
            this.IndependentCostEstimateItemDetail.HierarchyPrintOptions.Indent = 50.8F;
            this.IndependentCostEstimateItemDetail.Name = "IndependentCostEstimateItemDetail";
            //
            // IndependentCostEstimateSummary
            //
            this.IndependentCostEstimateSummary.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable9});
            this.IndependentCostEstimateSummary.Dpi = 254F;
            this.IndependentCostEstimateSummary.HeightF = 51.83308F;
            this.IndependentCostEstimateSummary.Name = "IndependentCostEstimateSummary";
            //
            // GroupResourceDetailReport
            //
            this.GroupResourceDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.ReportHeader1});
            this.GroupResourceDetailReport.DataMember = "Comparisons.Quoters.IndependentCostEstimateItems.GroupResource.CostEstimateLines";
            this.GroupResourceDetailReport.DataSource = this.objectDataSource1;
            this.GroupResourceDetailReport.Dpi = 254F;
            this.GroupResourceDetailReport.Level = 0;
            this.GroupResourceDetailReport.Name = "GroupResourceDetailReport";
            //
            // Detail1
            //
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 3.862329F;
            this.Detail1.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail1.Name = "Detail1";
            //
            // ReportHeader1
            //
            this.ReportHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable13,
            xrTable12,
            this.subGroupResourceCostEstimateLine});
            this.ReportHeader1.Dpi = 254F;
            this.ReportHeader1.HeightF = 120F;
            this.ReportHeader1.Name = "ReportHeader1";
            //
            // subGroupResourceCostEstimateLine
            //
            this.subGroupResourceCostEstimateLine.CanShrink = true;
            this.subGroupResourceCostEstimateLine.Dpi = 254F;
            this.subGroupResourceCostEstimateLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.99998F);
            this.subGroupResourceCostEstimateLine.Name = "subGroupResourceCostEstimateLine";
            this.subGroupResourceCostEstimateLine.SizeF = new System.Drawing.SizeF(499.9998F, 39.99998F);
            //
            // ResourceListDetailReport
            //
            this.ResourceListDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.ResourceListItemDetail,
            this.ResourceListReportHeader});
            this.ResourceListDetailReport.DataMember = "Comparisons.Quoters.ResourceList";
            this.ResourceListDetailReport.DataSource = this.objectDataSource1;
            this.ResourceListDetailReport.Dpi = 254F;
            this.ResourceListDetailReport.Level = 1;
            this.ResourceListDetailReport.Name = "ResourceListDetailReport";
            this.ResourceListDetailReport.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            //
            // ResourceListItemDetail
            //
            this.ResourceListItemDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable7});
            this.ResourceListItemDetail.Dpi = 254F;
            this.ResourceListItemDetail.HeightF = 40F;
            this.ResourceListItemDetail.HierarchyPrintOptions.Indent = 50.8F;
            this.ResourceListItemDetail.Name = "ResourceListItemDetail";
            this.ResourceListItemDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 254F);
            this.ResourceListItemDetail.StylePriority.UsePadding = false;
            //
            // ResourceListReportHeader
            //
            this.ResourceListReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable6,
            xrTable8});
            this.ResourceListReportHeader.Dpi = 254F;
            this.ResourceListReportHeader.HeightF = 81.03329F;
            this.ResourceListReportHeader.Name = "ResourceListReportHeader";
            this.ResourceListReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.ResourceListReportHeader.StylePriority.UsePadding = false;
            //
            // PlaceholderDetailReport3
            //
            this.PlaceholderDetailReport3.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail5});
            this.PlaceholderDetailReport3.Dpi = 254F;
            this.PlaceholderDetailReport3.Level = 3;
            this.PlaceholderDetailReport3.Name = "PlaceholderDetailReport3";
            //
            // Detail5
            //
            this.Detail5.Dpi = 254F;
            this.Detail5.HeightF = 34.8586F;
            this.Detail5.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail5.Name = "Detail5";
            //
            // UnitSummariesDetailReport
            //
            this.UnitSummariesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.UnitSummaryDetailItem,
            this.ReportHeader});
            this.UnitSummariesDetailReport.DataMember = "Comparisons.Quoters.UnitSummaries";
            this.UnitSummariesDetailReport.DataSource = this.objectDataSource1;
            this.UnitSummariesDetailReport.Dpi = 254F;
            this.UnitSummariesDetailReport.Level = 2;
            this.UnitSummariesDetailReport.Name = "UnitSummariesDetailReport";
            //
            // UnitSummaryDetailItem
            //
            this.UnitSummaryDetailItem.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable5});
            this.UnitSummaryDetailItem.Dpi = 254F;
            this.UnitSummaryDetailItem.HeightF = 40F;
            this.UnitSummaryDetailItem.HierarchyPrintOptions.Indent = 50.8F;
            this.UnitSummaryDetailItem.Name = "UnitSummaryDetailItem";
            //
            // xrTable5
            //
            this.xrTable5.BackColor = System.Drawing.Color.Transparent;
            this.xrTable5.Dpi = 254F;
            this.xrTable5.ForeColor = System.Drawing.Color.Black;
            this.xrTable5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable5.Name = "xrTable5";
            this.xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow10});
            this.xrTable5.SizeF = new System.Drawing.SizeF(3070F, 40F);
            this.xrTable5.StyleName = "ColumnHeaders";
            this.xrTable5.StylePriority.UseBackColor = false;
            this.xrTable5.StylePriority.UseForeColor = false;
            //
            // xrTableRow10
            //
            this.xrTableRow10.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell72,
            this.xrTableCell74,
            this.xrTableCell75,
            this.xrTableCell76,
            this.xrUsUnitTableCell77,
            this.xrUsQuantityTableCell80,
            this.xrUsRateTableCell82,
            this.xrTableCell83,
            this.xrTableCell84,
            this.xrTableCell85,
            this.xrTableCell86,
            this.xrTableCell87,
            this.xrTableCell88,
            this.xrTableCell89,
            this.xrTableCell90});
            this.xrTableRow10.Dpi = 254F;
            this.xrTableRow10.Name = "xrTableRow10";
            this.xrTableRow10.Weight = 1D;
            //
            // xrTableCell72
            //
            this.xrTableCell72.Dpi = 254F;
            this.xrTableCell72.Name = "xrTableCell72";
            this.xrTableCell72.Weight = 0.10410094453025126D;
            //
            // xrTableCell74
            //
            this.xrTableCell74.Dpi = 254F;
            this.xrTableCell74.Name = "xrTableCell74";
            this.xrTableCell74.Weight = 0.34069400446715986D;
            //
            // xrTableCell75
            //
            this.xrTableCell75.Dpi = 254F;
            this.xrTableCell75.Name = "xrTableCell75";
            this.xrTableCell75.Weight = 0.2649842316300453D;
            //
            // xrTableCell76
            //
            this.xrTableCell76.Dpi = 254F;
            this.xrTableCell76.Name = "xrTableCell76";
            this.xrTableCell76.Weight = 0.18927444911380267D;
            //
            // xrUsUnitTableCell77
            //
            this.xrUsUnitTableCell77.Dpi = 254F;
            this.xrUsUnitTableCell77.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Unit]")});
            this.xrUsUnitTableCell77.Name = "xrUsUnitTableCell77";
            this.xrUsUnitTableCell77.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrUsUnitTableCell77.StylePriority.UsePadding = false;
            this.xrUsUnitTableCell77.Weight = 0.09936908249740511D;
            //
            // xrUsQuantityTableCell80
            //
            this.xrUsQuantityTableCell80.Dpi = 254F;
            this.xrUsQuantityTableCell80.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalQuantity]")});
            this.xrUsQuantityTableCell80.Name = "xrUsQuantityTableCell80";
            this.xrUsQuantityTableCell80.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            this.xrUsQuantityTableCell80.StylePriority.UsePadding = false;
            this.xrUsQuantityTableCell80.StylePriority.UseTextAlignment = false;
            this.xrUsQuantityTableCell80.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrUsQuantityTableCell80.TextFormatString = "{0:N3}";
            this.xrUsQuantityTableCell80.Weight = 0.1703470054049279D;
            //
            // xrUsRateTableCell82
            //
            this.xrUsRateTableCell82.Dpi = 254F;
            this.xrUsRateTableCell82.Name = "xrUsRateTableCell82";
            this.xrUsRateTableCell82.StylePriority.UseTextAlignment = false;
            this.xrUsRateTableCell82.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrUsRateTableCell82.Weight = 0.1703470069876153D;
            //
            // xrTableCell83
            //
            this.xrTableCell83.Dpi = 254F;
            this.xrTableCell83.Name = "xrTableCell83";
            this.xrTableCell83.Weight = 0.17034700174712872D;
            //
            // xrTableCell84
            //
            this.xrTableCell84.Dpi = 254F;
            this.xrTableCell84.Name = "xrTableCell84";
            this.xrTableCell84.Weight = 0.2129337496671046D;
            //
            // xrTableCell85
            //
            this.xrTableCell85.Dpi = 254F;
            this.xrTableCell85.Name = "xrTableCell85";
            this.xrTableCell85.Weight = 0.1892744508685054D;
            //
            // xrTableCell86
            //
            this.xrTableCell86.Dpi = 254F;
            this.xrTableCell86.Name = "xrTableCell86";
            this.xrTableCell86.Weight = 0.18927446100270023D;
            //
            // xrTableCell87
            //
            this.xrTableCell87.Dpi = 254F;
            this.xrTableCell87.Name = "xrTableCell87";
            this.xrTableCell87.Weight = 0.18927444656220577D;
            //
            // xrTableCell88
            //
            this.xrTableCell88.Dpi = 254F;
            this.xrTableCell88.Name = "xrTableCell88";
            this.xrTableCell88.StylePriority.UseTextAlignment = false;
            this.xrTableCell88.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell88.Weight = 0.18927443629624427D;
            //
            // xrTableCell89
            //
            this.xrTableCell89.Dpi = 254F;
            this.xrTableCell89.Multiline = true;
            this.xrTableCell89.Name = "xrTableCell89";
            this.xrTableCell89.StylePriority.UseTextAlignment = false;
            this.xrTableCell89.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell89.Weight = 0.18927443629624427D;
            //
            // xrTableCell90
            //
            this.xrTableCell90.Dpi = 254F;
            this.xrTableCell90.Multiline = true;
            this.xrTableCell90.Name = "xrTableCell90";
            this.xrTableCell90.StylePriority.UseTextAlignment = false;
            this.xrTableCell90.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell90.Weight = 0.23659304794140296D;
            //
            // ReportHeader
            //
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable10,
            xrTable11});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 80.25495F;
            this.ReportHeader.Name = "ReportHeader";
            //
            // QuotationComparisonIndependentCostEstimateReport
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter,
            this.ComparisonDetailReport});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataMember = "Items";
            this.DataSource = this.objectDataSource1;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.PageWidth = 3270;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            this.Version = "24.2";
            xrWatermark1.Id = "Watermark1";
            this.Watermarks.AddRange(new DevExpress.XtraPrinting.Drawing.Watermark[] {
            xrWatermark1});
            this.Controls.SetChildIndex(this.ComparisonDetailReport, 0);
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
