namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectAnalysis
{
    public partial class ProjectAnalysisSubReport
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SecondDetail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.CodeLevelStyle = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.SubCodesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.tableSectionDetailsHeader = new DevExpress.XtraReports.UI.XRTable();
            this.rowParentDetails = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellHeaderSectionName = new DevExpress.XtraReports.UI.XRTableCell();
            this.HideTopLevel = new DevExpress.XtraReports.UI.FormattingRule();
            this.subCodeDetails = new DevExpress.XtraReports.UI.XRSubreport();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.tableSectionDetailsFooter = new DevExpress.XtraReports.UI.XRTable();
            this.rowParentDetailsFooter = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellFooterSectionName = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterLabour = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterMaterial = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterPlant = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterContractValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterOther = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterPercentageDirect = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterPercentageCost = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterPercentageSell = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellFooterPercentageParent = new DevExpress.XtraReports.UI.XRTableCell();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tableDetail = new DevExpress.XtraReports.UI.XRTable();
            this.rowChildDetails = new DevExpress.XtraReports.UI.XRTableRow();
            this.CellDetailName = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailLabour = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailMaterial = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailPlant = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailContractValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailOther = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailSectionTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailPercentageDirect = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailPercentageCost = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailPercentageSell = new DevExpress.XtraReports.UI.XRTableCell();
            this.CellDetailPercentParent = new DevExpress.XtraReports.UI.XRTableCell();
            this.DisplaySectionTotal = new DevExpress.XtraReports.UI.FormattingRule();
            ((System.ComponentModel.ISupportInitialize)(this.tableSectionDetailsHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableSectionDetailsFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
            this.tableDetail});
            this.Detail.HeightF = 40F;
            this.Detail.BeforePrint += Detail_BeforePrint;
            // 
            // SecondDetail
            // 
            this.SecondDetail.Dpi = 254F;
            this.SecondDetail.HeightF = 254F;
            this.SecondDetail.Name = "SecondDetail";
            this.SecondDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.SecondDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodeSetPath")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel8.FormattingRules.Add(this.CodeLevelStyle);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(530F, 40F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "xrLabel8";
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // CodeLevelStyle
            // 
            this.CodeLevelStyle.Condition = "[IsLevel] == true";
            this.CodeLevelStyle.Formatting.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.CodeLevelStyle.Name = "CodeLevelStyle";
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Description")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel1.FormattingRules.Add(this.CodeLevelStyle);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(540F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(400F, 40F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "xrLabel1";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Unit")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel2.FormattingRules.Add(this.CodeLevelStyle);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(950F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(120F, 40F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "xrLabel2";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantity")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel3.FormattingRules.Add(this.CodeLevelStyle);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(1080F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(140F, 40F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "xrLabel3";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Rate")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel4.FormattingRules.Add(this.CodeLevelStyle);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(2170F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(190F, 40F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "xrLabel4";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel5.FormattingRules.Add(this.CodeLevelStyle);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2370F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(190F, 40F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "xrLabel5";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // SubCodesDetailReport
            // 
            this.SubCodesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.ReportHeader,
            this.ReportFooter});
            this.SubCodesDetailReport.DataMember = "SubItems";
            this.SubCodesDetailReport.DataSource = this.bindingSource1;
            this.SubCodesDetailReport.Dpi = 254F;
            this.SubCodesDetailReport.Level = 0;
            this.SubCodesDetailReport.Name = "SubCodesDetailReport";
            this.SubCodesDetailReport.Visible = false;
            this.SubCodesDetailReport.BeforePrint += SubCodesDetailReportBeforePrint;
            // 
            // Detail1
            // 
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 0F;
            this.Detail1.Name = "Detail1";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tableSectionDetailsHeader,
            this.subCodeDetails});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 80F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.StylePriority.UseBorders = false;
            // 
            // tableSectionDetailsHeader
            // 
            this.tableSectionDetailsHeader.BackColor = System.Drawing.Color.Transparent;
            this.tableSectionDetailsHeader.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.tableSectionDetailsHeader.Dpi = 254F;
            this.tableSectionDetailsHeader.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, (DevExpress.Drawing.DXFontStyle.Bold));
            this.tableSectionDetailsHeader.ForeColor = System.Drawing.Color.Black;
            this.tableSectionDetailsHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.tableSectionDetailsHeader.Name = "tableSectionDetailsHeader";
            this.tableSectionDetailsHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            this.tableSectionDetailsHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowParentDetails});
            this.tableSectionDetailsHeader.SizeF = new System.Drawing.SizeF(3170F, 40F);
            this.tableSectionDetailsHeader.StylePriority.UseBorders = false;
            this.tableSectionDetailsHeader.StylePriority.UseFont = false;
            this.tableSectionDetailsHeader.StylePriority.UseForeColor = false;
            this.tableSectionDetailsHeader.StylePriority.UsePadding = false;
            this.tableSectionDetailsHeader.BeforePrint += StyleTableBeforePrint;
            // 
            // rowParentDetails
            // 
            this.rowParentDetails.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellHeaderSectionName});
            this.rowParentDetails.Dpi = 254F;
            this.rowParentDetails.Name = "rowParentDetails";
            this.rowParentDetails.Weight = 1D;
            // 
            // cellHeaderSectionName
            // 
            this.cellHeaderSectionName.CanShrink = true;
            this.cellHeaderSectionName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TopSectionName")});
            this.cellHeaderSectionName.Dpi = 254F;
            this.cellHeaderSectionName.FormattingRules.Add(this.HideTopLevel);
            this.cellHeaderSectionName.Name = "cellHeaderSectionName";
            this.cellHeaderSectionName.StylePriority.UseTextAlignment = false;
            this.cellHeaderSectionName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellHeaderSectionName.Weight = 4.6462087612352133D;
            // 
            // HideTopLevel
            // 
            this.HideTopLevel.Condition = "![ShowTopSectionOnReport]";
            this.HideTopLevel.DataMember = "SubItems";
            this.HideTopLevel.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.HideTopLevel.Name = "HideTopLevel";
            // 
            // subCodeDetails
            // 
            this.subCodeDetails.Dpi = 254F;
            this.subCodeDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.99998F);
            this.subCodeDetails.Name = "subCodeDetails";
            this.subCodeDetails.SizeF = new System.Drawing.SizeF(2111.667F, 40F);
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tableSectionDetailsFooter});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 40F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // tableSectionDetailsFooter
            // 
            this.tableSectionDetailsFooter.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.tableSectionDetailsFooter.Dpi = 254F;
            this.tableSectionDetailsFooter.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, (DevExpress.Drawing.DXFontStyle.Bold));
            this.tableSectionDetailsFooter.ForeColor = System.Drawing.Color.Black;
            this.tableSectionDetailsFooter.LocationFloat = new DevExpress.Utils.PointFloat(8.074442E-05F, 0F);
            this.tableSectionDetailsFooter.Name = "tableSectionDetailsFooter";
            this.tableSectionDetailsFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            this.tableSectionDetailsFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowParentDetailsFooter});
            this.tableSectionDetailsFooter.SizeF = new System.Drawing.SizeF(3170F, 40F);
            this.tableSectionDetailsFooter.StyleName = "RowData_Totals";
            this.tableSectionDetailsFooter.StylePriority.UseBackColor = false;
            this.tableSectionDetailsFooter.StylePriority.UseBorders = false;
            this.tableSectionDetailsFooter.StylePriority.UseFont = false;
            this.tableSectionDetailsFooter.StylePriority.UseForeColor = false;
            this.tableSectionDetailsFooter.StylePriority.UsePadding = false;
            this.tableSectionDetailsFooter.BeforePrint += StyleTableBeforePrint;
            // 
            // rowParentDetailsFooter
            // 
            this.rowParentDetailsFooter.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellFooterSectionName,
            this.CellFooterLabour,
            this.CellFooterMaterial,
            this.CellFooterPlant,
            this.CellFooterContractValue,
            this.CellFooterOther,
            this.CellFooterTotal,
            this.CellFooterPercentageDirect,
            this.CellFooterPercentageCost,
            this.CellFooterPercentageSell,
            this.CellFooterPercentageParent});
            this.rowParentDetailsFooter.Dpi = 254F;
            this.rowParentDetailsFooter.Name = "rowParentDetailsFooter";
            this.rowParentDetailsFooter.Weight = 1D;
            // 
            // cellFooterSectionName
            // 
            this.cellFooterSectionName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SectionName")});
            this.cellFooterSectionName.Dpi = 254F;
            this.cellFooterSectionName.Name = "cellFooterSectionName";
            this.cellFooterSectionName.StylePriority.UseTextAlignment = false;
            this.cellFooterSectionName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellFooterSectionName.Weight = 1.319383815343986D;
            // 
            // CellFooterLabour
            // 
            this.CellFooterLabour.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "LabourCost")});
            this.CellFooterLabour.Dpi = 254F;
            this.CellFooterLabour.Name = "CellFooterLabour";
            this.CellFooterLabour.StylePriority.UseTextAlignment = false;
            this.CellFooterLabour.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterLabour.Weight = 0.37253191013779169D;
            this.CellFooterLabour.BeforePrint += FormatCellTotal;
            // 
            // CellFooterMaterial
            // 
            this.CellFooterMaterial.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "MaterialCost")});
            this.CellFooterMaterial.Dpi = 254F;
            this.CellFooterMaterial.Name = "CellFooterMaterial";
            this.CellFooterMaterial.StylePriority.UseTextAlignment = false;
            this.CellFooterMaterial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterMaterial.Weight = 0.37253189998271696D;
            this.CellFooterMaterial.BeforePrint += FormatCellTotal;
            // 
            // CellFooterPlant
            // 
            this.CellFooterPlant.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PlantCost")});
            this.CellFooterPlant.Dpi = 254F;
            this.CellFooterPlant.Multiline = true;
            this.CellFooterPlant.Name = "CellFooterPlant";
            this.CellFooterPlant.StylePriority.UseTextAlignment = false;
            this.CellFooterPlant.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterPlant.Weight = 0.3725318999827171D;
            this.CellFooterPlant.BeforePrint += FormatCellTotal;
            // 
            // CellFooterContractValue
            // 
            this.CellFooterContractValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SubcontractCost")});
            this.CellFooterContractValue.Dpi = 254F;
            this.CellFooterContractValue.Multiline = true;
            this.CellFooterContractValue.Name = "CellFooterContractValue";
            this.CellFooterContractValue.StylePriority.UseTextAlignment = false;
            this.CellFooterContractValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterContractValue.Weight = 0.372531899982717D;
            this.CellFooterContractValue.BeforePrint += FormatCellTotal;
        // 
        // CellFooterOther
        // 
        this.CellFooterOther.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "OtherCost")});
            this.CellFooterOther.Dpi = 254F;
            this.CellFooterOther.Multiline = true;
            this.CellFooterOther.Name = "CellFooterOther";
            this.CellFooterOther.StylePriority.UseTextAlignment = false;
            this.CellFooterOther.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterOther.Weight = 0.37253189998271696D;
            this.CellFooterOther.BeforePrint += FormatCellTotal;
            // 
            // CellFooterTotal
            // 
            this.CellFooterTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total")});
            this.CellFooterTotal.Dpi = 254F;
            this.CellFooterTotal.Name = "CellFooterTotal";
            this.CellFooterTotal.StylePriority.UseTextAlignment = false;
            this.CellFooterTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterTotal.Weight = 0.34769643844916603D;
            this.CellFooterTotal.BeforePrint += FormatCellTotal;
            // 
            // CellFooterPercentageDirect
            // 
            this.CellFooterPercentageDirect.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageDirect")});
            this.CellFooterPercentageDirect.Dpi = 254F;
            this.CellFooterPercentageDirect.Multiline = true;
            this.CellFooterPercentageDirect.Name = "CellFooterPercentageDirect";
            this.CellFooterPercentageDirect.StylePriority.UseTextAlignment = false;
            this.CellFooterPercentageDirect.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterPercentageDirect.Weight = 0.34769643844916603D;
            this.CellFooterPercentageDirect.BeforePrint += FormatCellPercentage;
            // 
            // CellFooterPercentageCost
            // 
            this.CellFooterPercentageCost.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageCost")});
            this.CellFooterPercentageCost.Dpi = 254F;
            this.CellFooterPercentageCost.Name = "CellFooterPercentageCost";
            this.CellFooterPercentageCost.StylePriority.UseTextAlignment = false;
            this.CellFooterPercentageCost.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterPercentageCost.Weight = 0.34769643844916603D;
            this.CellFooterPercentageCost.BeforePrint += FormatCellPercentage;
            // 
            // CellFooterPercentageSell
            // 
            this.CellFooterPercentageSell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageContract")});
            this.CellFooterPercentageSell.Dpi = 254F;
            this.CellFooterPercentageSell.Name = "CellFooterPercentageSell";
            this.CellFooterPercentageSell.StylePriority.UseTextAlignment = false;
            this.CellFooterPercentageSell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterPercentageSell.Weight = 0.34769643844916603D;
            this.CellFooterPercentageSell.BeforePrint += FormatCellPercentage;
            // 
            // CellFooterPercentageParent
            // 
            this.CellFooterPercentageParent.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageParent")});
            this.CellFooterPercentageParent.Dpi = 254F;
            this.CellFooterPercentageParent.Multiline = true;
            this.CellFooterPercentageParent.Name = "CellFooterPercentageParent";
            this.CellFooterPercentageParent.StylePriority.UseTextAlignment = false;
            this.CellFooterPercentageParent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellFooterPercentageParent.Weight = 0.34769643844916603D;
            this.CellFooterPercentageParent.BeforePrint += FormatCellPercentage;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis.ProjectAnalysisItemModel);
            // 
            // tableDetail
            // 
            this.tableDetail.BackColor = System.Drawing.Color.Transparent;
            this.tableDetail.Dpi = 254F;
            this.tableDetail.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            this.tableDetail.ForeColor = System.Drawing.Color.Black;
            this.tableDetail.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.tableDetail.Name = "tableDetail";
            this.tableDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            this.tableDetail.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowChildDetails});
            this.tableDetail.SizeF = new System.Drawing.SizeF(3170F, 40F);
            this.tableDetail.StylePriority.UseFont = false;
            this.tableDetail.StylePriority.UseForeColor = false;
            this.tableDetail.StylePriority.UsePadding = false;
            this.tableDetail.BeforePrint += StyleTableBeforePrint;
            // 
            // rowChildDetails
            // 
            this.rowChildDetails.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.CellDetailName,
            this.CellDetailLabour,
            this.CellDetailMaterial,
            this.CellDetailPlant,
            this.CellDetailContractValue,
            this.CellDetailOther,
            this.CellDetailSectionTotal,
            this.CellDetailPercentageDirect,
            this.CellDetailPercentageCost,
            this.CellDetailPercentageSell,
            this.CellDetailPercentParent});
            this.rowChildDetails.Dpi = 254F;
            this.rowChildDetails.Name = "rowChildDetails";
            this.rowChildDetails.Weight = 1D;
            // 
            // CellDetailName
            // 
            this.CellDetailName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SectionName")});
            this.CellDetailName.Dpi = 254F;
            this.CellDetailName.Name = "CellDetailName";
            this.CellDetailName.StylePriority.UsePadding = false;
            this.CellDetailName.StylePriority.UseTextAlignment = false;
            this.CellDetailName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.CellDetailName.Weight = 1.319383815343986D;
            // 
            // CellDetailLabour
            // 
            this.CellDetailLabour.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "LabourCost")});
            this.CellDetailLabour.Dpi = 254F;
            this.CellDetailLabour.Name = "CellDetailLabour";
            this.CellDetailLabour.StylePriority.UseTextAlignment = false;
            this.CellDetailLabour.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailLabour.Weight = 0.37253191013779186D;
            this.CellDetailLabour.BeforePrint += FormatCellTotal;
            // 
            // CellDetailMaterial
            // 
            this.CellDetailMaterial.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "MaterialCost")});
            this.CellDetailMaterial.Dpi = 254F;
            this.CellDetailMaterial.Name = "CellDetailMaterial";
            this.CellDetailMaterial.StylePriority.UseTextAlignment = false;
            this.CellDetailMaterial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailMaterial.Weight = 0.3725318999827171D;
            this.CellDetailMaterial.BeforePrint += FormatCellTotal;
            // 
            // CellDetailPlant
            // 
            this.CellDetailPlant.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PlantCost")});
            this.CellDetailPlant.Dpi = 254F;
            this.CellDetailPlant.Multiline = true;
            this.CellDetailPlant.Name = "CellDetailPlant";
            this.CellDetailPlant.StylePriority.UseTextAlignment = false;
            this.CellDetailPlant.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailPlant.Weight = 0.3725318999827171D;
            this.CellDetailPlant.BeforePrint += FormatCellTotal;
            // 
            // CellDetailContractValue
            // 
            this.CellDetailContractValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SubcontractCost")});
            this.CellDetailContractValue.Dpi = 254F;
            this.CellDetailContractValue.Multiline = true;
            this.CellDetailContractValue.Name = "CellDetailContractValue";
            this.CellDetailContractValue.StylePriority.UseTextAlignment = false;
            this.CellDetailContractValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailContractValue.Weight = 0.37253189998271713D;
            this.CellDetailContractValue.BeforePrint += FormatCellTotal;
        // 
        // CellDetailOther
        // 
        this.CellDetailOther.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "OtherCost")});
            this.CellDetailOther.Dpi = 254F;
            this.CellDetailOther.Multiline = true;
            this.CellDetailOther.Name = "CellDetailOther";
            this.CellDetailOther.StylePriority.UseTextAlignment = false;
            this.CellDetailOther.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailOther.Weight = 0.3725318999827171D;
            this.CellDetailOther.BeforePrint += FormatCellTotal;
            // 
            // CellDetailSectionTotal
            // 
            this.CellDetailSectionTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total")});
            this.CellDetailSectionTotal.Dpi = 254F;
            this.CellDetailSectionTotal.Name = "CellDetailSectionTotal";
            this.CellDetailSectionTotal.StylePriority.UseTextAlignment = false;
            this.CellDetailSectionTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailSectionTotal.Weight = 0.34769643364750892D;
            this.CellDetailSectionTotal.BeforePrint += FormatCellTotal;
            // 
            // CellDetailPercentageDirect
            // 
            this.CellDetailPercentageDirect.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageDirect")});
            this.CellDetailPercentageDirect.Dpi = 254F;
            this.CellDetailPercentageDirect.Multiline = true;
            this.CellDetailPercentageDirect.Name = "CellDetailPercentageDirect";
            this.CellDetailPercentageDirect.StylePriority.UseTextAlignment = false;
            this.CellDetailPercentageDirect.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailPercentageDirect.Weight = 0.34769643364750892D;
            this.CellDetailPercentageDirect.BeforePrint += FormatCellPercentage;
            // 
            // CellDetailPercentageCost
            // 
            this.CellDetailPercentageCost.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageCost")});
            this.CellDetailPercentageCost.Dpi = 254F;
            this.CellDetailPercentageCost.Name = "CellDetailPercentageCost";
            this.CellDetailPercentageCost.StylePriority.UseTextAlignment = false;
            this.CellDetailPercentageCost.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailPercentageCost.Weight = 0.34769643364750892D;
            this.CellDetailPercentageCost.BeforePrint += FormatCellPercentage;
            // 
            // CellDetailPercentageSell
            // 
            this.CellDetailPercentageSell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageContract")});
            this.CellDetailPercentageSell.Dpi = 254F;
            this.CellDetailPercentageSell.Name = "CellDetailPercentageSell";
            this.CellDetailPercentageSell.StylePriority.UseTextAlignment = false;
            this.CellDetailPercentageSell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailPercentageSell.Weight = 0.34769643364750892D;
            this.CellDetailPercentageSell.BeforePrint += FormatCellPercentage;
            // 
            // CellDetailPercentParent
            // 
            this.CellDetailPercentParent.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentageParent")});
            this.CellDetailPercentParent.Dpi = 254F;
            this.CellDetailPercentParent.Multiline = true;
            this.CellDetailPercentParent.Name = "CellDetailPercentParent";
            this.CellDetailPercentParent.StylePriority.UseTextAlignment = false;
            this.CellDetailPercentParent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.CellDetailPercentParent.Weight = 0.34769643364750892D;
            this.CellDetailPercentParent.BeforePrint += FormatCellPercentage;
            // 
            // DisplaySectionTotal
            // 
            this.DisplaySectionTotal.Condition = "[HasSubItems]";
            this.DisplaySectionTotal.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.DisplaySectionTotal.Name = "DisplaySectionTotal";
            // 
            // ProjectAnalysisSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.SubCodesDetailReport,
            this.PageHeader});
            this.DataSource = this.bindingSource1;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.CodeLevelStyle,
            this.DisplaySectionTotal,
            this.HideTopLevel});
            this.PageWidth = 3370;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            this.SnapGridSize = 31.75F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            this.Version = "23.2";
            this.AfterPrint += new System.EventHandler(this.CodeDetailSubreportAfterPrint);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.SubCodesDetailReport, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tableSectionDetailsHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableSectionDetailsFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.DetailReportBand SubCodesDetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRSubreport subCodeDetails;
        private DevExpress.XtraReports.UI.FormattingRule CodeLevelStyle;
        private DevExpress.XtraReports.UI.XRTable tableDetail;
        private DevExpress.XtraReports.UI.XRTableRow rowChildDetails;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailName;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailLabour;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailMaterial;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailSectionTotal;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailPercentageCost;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailPercentageSell;
        private DevExpress.XtraReports.UI.XRTable tableSectionDetailsFooter;
        private DevExpress.XtraReports.UI.XRTableRow rowParentDetailsFooter;
        private DevExpress.XtraReports.UI.XRTableCell cellFooterSectionName;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterLabour;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterMaterial;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterTotal;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterPercentageCost;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterPercentageSell;
        private DevExpress.XtraReports.UI.FormattingRule DisplaySectionTotal;
        protected DevExpress.XtraReports.UI.DetailBand SecondDetail;
        private DevExpress.XtraReports.UI.XRTable tableSectionDetailsHeader;
        private DevExpress.XtraReports.UI.XRTableRow rowParentDetails;
        private DevExpress.XtraReports.UI.XRTableCell cellHeaderSectionName;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.FormattingRule HideTopLevel;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailPlant;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailContractValue;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailOther;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterPlant;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterContractValue;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterOther;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailPercentageDirect;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterPercentageDirect;
        private DevExpress.XtraReports.UI.XRTableCell CellDetailPercentParent;
        private DevExpress.XtraReports.UI.XRTableCell CellFooterPercentageParent;

    }
}
