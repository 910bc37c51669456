using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails
{
    partial class SubcontractorSubReport
    {
        #region Fields, Constructors & Destructors

        private IContainer components = null;

        #endregion

        #region Instance Methods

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
            this.ShowSelected = new DevExpress.XtraReports.UI.FormattingRule();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.cellBackgroundHighlightStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.SubContractorDetailBand = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPageBreak1 = new DevExpress.XtraReports.UI.XRPageBreak();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.lineNumberDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.itemNumberDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.descriptionDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quantityDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.estimatedQuantityDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rateSourceDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quotedRateDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.resourceStateDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quotedTotalDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.independentCostEstimatePercentageDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.independentCostEstimateValueDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quotedTotalIncludingIndependentValueDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.costEstimateValueDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.subcontractorTotalDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.subcontractorCommentsDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.lineNumberHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.itemNumberHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.descriptionHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quantityHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.estimatedQuantityHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rateSourceHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quotedRateHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quotedTotalHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.independentCostEstimatePercentageHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.independentCostEstimateValueHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.quotedTotalIncludingIndependentValueHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.costEstimateValueHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.subcontractorTotalHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.subcontractorCommentsHeaderCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.footerTotalDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.footerTotalIndependentCostEstimatePercentageDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.footerTotalIndependentCostEstimateDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.footerTotalCostEstimateValueDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.footerTotalSubcontractorDataCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.footerSpacerTotalLineBorder = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable4 });
            this.Detail.HeightF = 40F;
            // 
            // PageHeader
            // 
            this.PageHeader.HeightF = 57.89585F;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails.SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.SubContractorDetailBand,
            this.ReportHeader,
            this.ReportFooter});
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.DataMember = "Items";
            // 
            // SubContractorDetailBand
            // 
            this.SubContractorDetailBand.BackColor = System.Drawing.Color.Transparent;
            this.SubContractorDetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageBreak1,
            this.xrTable2});
            this.SubContractorDetailBand.Dpi = 254F;
            this.SubContractorDetailBand.HeightF = 40F;
            this.SubContractorDetailBand.HierarchyPrintOptions.Indent = 50.8F;
            this.SubContractorDetailBand.Name = "SubContractorDetailBand";
            this.SubContractorDetailBand.StylePriority.UseBackColor = false;
            // 
            // xrPageBreak1
            // 
            this.xrPageBreak1.Dpi = 254F;
            this.xrPageBreak1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPageBreak1.Name = "xrPageBreak1";
            this.xrPageBreak1.Visible = false;
            // 
            // xrTable2
            // 
            this.xrTable2.Dpi = 254F;
            this.xrTable2.EvenStyleName = "RowData";
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow2 });
            this.xrTable2.SizeF = new System.Drawing.SizeF(4806F, 40F);
            this.xrTable2.OddStyleName = "RowData_OddRow";
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.BackColor = System.Drawing.Color.Transparent;
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.lineNumberDataCell,
            this.itemNumberDataCell,
            this.descriptionDataCell,
            this.quantityDataCell,
            this.xrTableCell4,
            this.estimatedQuantityDataCell,
            this.xrTableCell6,
            this.rateSourceDataCell,
            this.quotedRateDataCell,
            this.resourceStateDataCell,
            this.quotedTotalDataCell,
            this.xrTableCell2,
            this.independentCostEstimatePercentageDataCell,
            this.independentCostEstimateValueDataCell,
            this.quotedTotalIncludingIndependentValueDataCell,
            this.costEstimateValueDataCell,
            this.subcontractorTotalDataCell,
            this.subcontractorCommentsDataCell});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'LightPink\', \'Transparent\')")});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.StylePriority.UseBackColor = false;
            this.xrTableRow2.Weight = 1D;
            this.xrTableRow2.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.ItemRowBeforePrint);
            // 
            // lineNumberDataCell
            // 
            this.lineNumberDataCell.BackColor = System.Drawing.Color.Transparent;
            this.lineNumberDataCell.CanGrow = false;
            this.lineNumberDataCell.Dpi = 254F;
            this.lineNumberDataCell.EvenStyleName = "RowData";
            this.lineNumberDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[LineNumber]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Font.Bold", "[IsHeading]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')")});
            this.lineNumberDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.lineNumberDataCell.Multiline = true;
            this.lineNumberDataCell.Name = "lineNumberDataCell";
            this.lineNumberDataCell.OddStyleName = "RowData_OddRow";
            this.lineNumberDataCell.StylePriority.UseBackColor = false;
            this.lineNumberDataCell.StylePriority.UseFont = false;
            this.lineNumberDataCell.StylePriority.UseTextAlignment = false;
            this.lineNumberDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.lineNumberDataCell.Weight = 0.49915421779604686D;
            // 
            // itemNumberDataCell
            // 
            this.itemNumberDataCell.BackColor = System.Drawing.Color.Transparent;
            this.itemNumberDataCell.Dpi = 254F;
            this.itemNumberDataCell.EvenStyleName = "RowData";
            this.itemNumberDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ItemNumber]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Font.Bold", "[IsHeading]\n"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.itemNumberDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.itemNumberDataCell.Multiline = true;
            this.itemNumberDataCell.Name = "itemNumberDataCell";
            this.itemNumberDataCell.OddStyleName = "RowData_OddRow";
            this.itemNumberDataCell.StylePriority.UseBackColor = false;
            this.itemNumberDataCell.StylePriority.UseFont = false;
            this.itemNumberDataCell.StylePriority.UseTextAlignment = false;
            this.itemNumberDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.itemNumberDataCell.Weight = 0.49915498179342712D;
            // 
            // descriptionDataCell
            // 
            this.descriptionDataCell.BackColor = System.Drawing.Color.Transparent;
            this.descriptionDataCell.Dpi = 254F;
            this.descriptionDataCell.EvenStyleName = "RowData";
            this.descriptionDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Description]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Font.Bold", "[IsHeading]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.descriptionDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.descriptionDataCell.Multiline = true;
            this.descriptionDataCell.Name = "descriptionDataCell";
            this.descriptionDataCell.OddStyleName = "RowData_OddRow";
            this.descriptionDataCell.StylePriority.UseBackColor = false;
            this.descriptionDataCell.StylePriority.UseFont = false;
            this.descriptionDataCell.StylePriority.UsePadding = false;
            this.descriptionDataCell.StylePriority.UseTextAlignment = false;
            this.descriptionDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.descriptionDataCell.Weight = 3.5D;
            // 
            // quantityDataCell
            // 
            this.quantityDataCell.BackColor = System.Drawing.Color.Transparent;
            this.quantityDataCell.Dpi = 254F;
            this.quantityDataCell.EvenStyleName = "RowData";
            this.quantityDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif([IsHeading], \'\', ToStr([Quantity])) "),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.quantityDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.quantityDataCell.Multiline = true;
            this.quantityDataCell.Name = "quantityDataCell";
            this.quantityDataCell.OddStyleName = "RowData_OddRow";
            this.quantityDataCell.StylePriority.UseBackColor = false;
            this.quantityDataCell.StylePriority.UseFont = false;
            this.quantityDataCell.StylePriority.UseTextAlignment = false;
            this.quantityDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quantityDataCell.Weight = 0.8481963598967044D;
            this.quantityDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellQuantity);
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.BackColor = System.Drawing.Color.Transparent;
            this.xrTableCell4.Dpi = 254F;
            this.xrTableCell4.EvenStyleName = "RowData";
            this.xrTableCell4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverrideQuantity]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.xrTableCell4.Multiline = true;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.OddStyleName = "RowData_OddRow";
            this.xrTableCell4.StylePriority.UseBackColor = false;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell4.Weight = 0.8481963598967044D;
            this.xrTableCell4.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellQuantity);
            // 
            // estimatedQuantityDataCell
            // 
            this.estimatedQuantityDataCell.BackColor = System.Drawing.Color.Transparent;
            this.estimatedQuantityDataCell.Dpi = 254F;
            this.estimatedQuantityDataCell.EvenStyleName = "RowData";
            this.estimatedQuantityDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[EstimatedQuantity]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.estimatedQuantityDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.estimatedQuantityDataCell.Multiline = true;
            this.estimatedQuantityDataCell.Name = "estimatedQuantityDataCell";
            this.estimatedQuantityDataCell.OddStyleName = "RowData_OddRow";
            this.estimatedQuantityDataCell.StylePriority.UseBackColor = false;
            this.estimatedQuantityDataCell.StylePriority.UseFont = false;
            this.estimatedQuantityDataCell.StylePriority.UseTextAlignment = false;
            this.estimatedQuantityDataCell.Text = "estimatedQuantityDataCell";
            this.estimatedQuantityDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.estimatedQuantityDataCell.TextFormatString = "{0:#.00}";
            this.estimatedQuantityDataCell.Weight = 0.87074434204357936D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.BackColor = System.Drawing.Color.Transparent;
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.EvenStyleName = "RowData";
            this.xrTableCell6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverrideEstimatedQuantity]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.xrTableCell6.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.xrTableCell6.Multiline = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.OddStyleName = "RowData_OddRow";
            this.xrTableCell6.StylePriority.UseBackColor = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell6.Weight = 0.87074434204357936D;
            this.xrTableCell6.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellQuantity);
            // 
            // rateSourceDataCell
            // 
            this.rateSourceDataCell.BackColor = System.Drawing.Color.Transparent;
            this.rateSourceDataCell.Dpi = 254F;
            this.rateSourceDataCell.EvenStyleName = "RowData";
            this.rateSourceDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[RateSourceSubcontractorName]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.rateSourceDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.rateSourceDataCell.Multiline = true;
            this.rateSourceDataCell.Name = "rateSourceDataCell";
            this.rateSourceDataCell.OddStyleName = "RowData_OddRow";
            this.rateSourceDataCell.StylePriority.UseBackColor = false;
            this.rateSourceDataCell.StylePriority.UseFont = false;
            this.rateSourceDataCell.StylePriority.UseTextAlignment = false;
            this.rateSourceDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.rateSourceDataCell.Weight = 1.2805065819213866D;
            // 
            // quotedRateDataCell
            // 
            this.quotedRateDataCell.BackColor = System.Drawing.Color.Transparent;
            this.quotedRateDataCell.Dpi = 254F;
            this.quotedRateDataCell.EvenStyleName = "RowData";
            this.quotedRateDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[QuotedRate]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.quotedRateDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.quotedRateDataCell.Multiline = true;
            this.quotedRateDataCell.Name = "quotedRateDataCell";
            this.quotedRateDataCell.OddStyleName = "RowData_OddRow";
            this.quotedRateDataCell.StylePriority.UseBackColor = false;
            this.quotedRateDataCell.StylePriority.UseFont = false;
            this.quotedRateDataCell.StylePriority.UseTextAlignment = false;
            this.quotedRateDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quotedRateDataCell.Weight = 1.3065842197911253D;
            this.quotedRateDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellRate);
            // 
            // resourceStateDataCell
            // 
            this.resourceStateDataCell.BackColor = System.Drawing.Color.Transparent;
            this.resourceStateDataCell.Dpi = 254F;
            this.resourceStateDataCell.EvenStyleName = "RowData";
            this.resourceStateDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceStateDisplay]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.resourceStateDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.resourceStateDataCell.Multiline = true;
            this.resourceStateDataCell.Name = "resourceStateDataCell";
            this.resourceStateDataCell.OddStyleName = "RowData_OddRow";
            this.resourceStateDataCell.StylePriority.UseBackColor = false;
            this.resourceStateDataCell.StylePriority.UseTextAlignment = false;
            this.resourceStateDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.resourceStateDataCell.Weight = 0.2690395411887468D;
            // 
            // quotedTotalDataCell
            // 
            this.quotedTotalDataCell.BackColor = System.Drawing.Color.Transparent;
            this.quotedTotalDataCell.Dpi = 254F;
            this.quotedTotalDataCell.EvenStyleName = "RowData";
            this.quotedTotalDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif([IsHeading], \'\', ToStr([EffectiveFactor])) "),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.quotedTotalDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.quotedTotalDataCell.Multiline = true;
            this.quotedTotalDataCell.Name = "quotedTotalDataCell";
            this.quotedTotalDataCell.OddStyleName = "RowData_OddRow";
            this.quotedTotalDataCell.StylePriority.UseBackColor = false;
            this.quotedTotalDataCell.StylePriority.UseFont = false;
            this.quotedTotalDataCell.StylePriority.UseTextAlignment = false;
            this.quotedTotalDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quotedTotalDataCell.Weight = 0.95135903837426725D;
            this.quotedTotalDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = System.Drawing.Color.Transparent;
            this.xrTableCell2.Dpi = 254F;
            this.xrTableCell2.EvenStyleName = "RowData";
            this.xrTableCell2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[QuotedTotal]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.xrTableCell2.Multiline = true;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.OddStyleName = "RowData_OddRow";
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell2.TextFormatString = "{0:#.00}";
            this.xrTableCell2.Weight = 1.1977826358274193D;
            // 
            // independentCostEstimatePercentageDataCell
            // 
            this.independentCostEstimatePercentageDataCell.BackColor = System.Drawing.Color.Transparent;
            this.independentCostEstimatePercentageDataCell.Dpi = 254F;
            this.independentCostEstimatePercentageDataCell.EvenStyleName = "RowData";
            this.independentCostEstimatePercentageDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[IndependentCostEstimatePercentage]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.independentCostEstimatePercentageDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.independentCostEstimatePercentageDataCell.Multiline = true;
            this.independentCostEstimatePercentageDataCell.Name = "independentCostEstimatePercentageDataCell";
            this.independentCostEstimatePercentageDataCell.OddStyleName = "RowData_OddRow";
            this.independentCostEstimatePercentageDataCell.StylePriority.UseBackColor = false;
            this.independentCostEstimatePercentageDataCell.StylePriority.UseFont = false;
            this.independentCostEstimatePercentageDataCell.StylePriority.UseTextAlignment = false;
            this.independentCostEstimatePercentageDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.independentCostEstimatePercentageDataCell.Weight = 1.1977794390777463D;
            this.independentCostEstimatePercentageDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellPercentage);
            // 
            // independentCostEstimateValueDataCell
            // 
            this.independentCostEstimateValueDataCell.BackColor = System.Drawing.Color.Transparent;
            this.independentCostEstimateValueDataCell.Dpi = 254F;
            this.independentCostEstimateValueDataCell.EvenStyleName = "RowData";
            this.independentCostEstimateValueDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[IndependentCostEstimateValue]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.independentCostEstimateValueDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.independentCostEstimateValueDataCell.Multiline = true;
            this.independentCostEstimateValueDataCell.Name = "independentCostEstimateValueDataCell";
            this.independentCostEstimateValueDataCell.OddStyleName = "RowData_OddRow";
            this.independentCostEstimateValueDataCell.StylePriority.UseBackColor = false;
            this.independentCostEstimateValueDataCell.StylePriority.UseFont = false;
            this.independentCostEstimateValueDataCell.StylePriority.UseTextAlignment = false;
            this.independentCostEstimateValueDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.independentCostEstimateValueDataCell.Weight = 1.1977809340267096D;
            this.independentCostEstimateValueDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // quotedTotalIncludingIndependentValueDataCell
            // 
            this.quotedTotalIncludingIndependentValueDataCell.BackColor = System.Drawing.Color.Transparent;
            this.quotedTotalIncludingIndependentValueDataCell.Dpi = 254F;
            this.quotedTotalIncludingIndependentValueDataCell.EvenStyleName = "RowData";
            this.quotedTotalIncludingIndependentValueDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[QuotedTotalIncludingIndependentValue]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.quotedTotalIncludingIndependentValueDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.quotedTotalIncludingIndependentValueDataCell.Multiline = true;
            this.quotedTotalIncludingIndependentValueDataCell.Name = "quotedTotalIncludingIndependentValueDataCell";
            this.quotedTotalIncludingIndependentValueDataCell.OddStyleName = "RowData_OddRow";
            this.quotedTotalIncludingIndependentValueDataCell.StylePriority.UseBackColor = false;
            this.quotedTotalIncludingIndependentValueDataCell.StylePriority.UseFont = false;
            this.quotedTotalIncludingIndependentValueDataCell.StylePriority.UseTextAlignment = false;
            this.quotedTotalIncludingIndependentValueDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quotedTotalIncludingIndependentValueDataCell.Weight = 1.1977816219571313D;
            this.quotedTotalIncludingIndependentValueDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // costEstimateValueDataCell
            // 
            this.costEstimateValueDataCell.BackColor = System.Drawing.Color.Transparent;
            this.costEstimateValueDataCell.Dpi = 254F;
            this.costEstimateValueDataCell.EvenStyleName = "RowData";
            this.costEstimateValueDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CostEstimateValue]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.costEstimateValueDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.costEstimateValueDataCell.Multiline = true;
            this.costEstimateValueDataCell.Name = "costEstimateValueDataCell";
            this.costEstimateValueDataCell.OddStyleName = "RowData_OddRow";
            this.costEstimateValueDataCell.StylePriority.UseBackColor = false;
            this.costEstimateValueDataCell.StylePriority.UseFont = false;
            this.costEstimateValueDataCell.StylePriority.UseTextAlignment = false;
            this.costEstimateValueDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.costEstimateValueDataCell.Weight = 1.197780586145937D;
            this.costEstimateValueDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // subcontractorTotalDataCell
            // 
            this.subcontractorTotalDataCell.BackColor = System.Drawing.Color.Transparent;
            this.subcontractorTotalDataCell.Dpi = 254F;
            this.subcontractorTotalDataCell.EvenStyleName = "RowData";
            this.subcontractorTotalDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif([IsHeading], \'\', ToStr([SubcontractorTotal])) \n"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')\n")});
            this.subcontractorTotalDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.subcontractorTotalDataCell.Multiline = true;
            this.subcontractorTotalDataCell.Name = "subcontractorTotalDataCell";
            this.subcontractorTotalDataCell.OddStyleName = "RowData_OddRow";
            this.subcontractorTotalDataCell.StylePriority.UseBackColor = false;
            this.subcontractorTotalDataCell.StylePriority.UseFont = false;
            this.subcontractorTotalDataCell.StylePriority.UseTextAlignment = false;
            this.subcontractorTotalDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.subcontractorTotalDataCell.Weight = 1.1958060481878383D;
            this.subcontractorTotalDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // subcontractorCommentsDataCell
            // 
            this.subcontractorCommentsDataCell.BackColor = System.Drawing.Color.Transparent;
            this.subcontractorCommentsDataCell.Dpi = 254F;
            this.subcontractorCommentsDataCell.EvenStyleName = "RowData";
            this.subcontractorCommentsDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Comments]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "BackColor", "Iif([IsHeading], \'#D9D9D9\', \'Transparent\')"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Font.Bold", "[IsHeading]")});
            this.subcontractorCommentsDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.subcontractorCommentsDataCell.Multiline = true;
            this.subcontractorCommentsDataCell.Name = "subcontractorCommentsDataCell";
            this.subcontractorCommentsDataCell.OddStyleName = "RowData_OddRow";
            this.subcontractorCommentsDataCell.StylePriority.UseBackColor = false;
            this.subcontractorCommentsDataCell.StylePriority.UseFont = false;
            this.subcontractorCommentsDataCell.StylePriority.UseTextAlignment = false;
            this.subcontractorCommentsDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.subcontractorCommentsDataCell.Weight = 2.0480173112543643D;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable1 });
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 40F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrTable1
            // 
            this.xrTable1.Dpi = 254F;
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.StyleName = "ColumnHeaders";
            this.xrTable1.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(4806F, 40F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.lineNumberHeaderCell,
            this.itemNumberHeaderCell,
            this.descriptionHeaderCell,
            this.quantityHeaderCell,
            this.xrTableCell3,
            this.estimatedQuantityHeaderCell,
            this.xrTableCell5,
            this.rateSourceHeaderCell,
            this.quotedRateHeaderCell,
            this.quotedTotalHeaderCell,
            this.xrTableCell1,
            this.independentCostEstimatePercentageHeaderCell,
            this.independentCostEstimateValueHeaderCell,
            this.quotedTotalIncludingIndependentValueHeaderCell,
            this.costEstimateValueHeaderCell,
            this.subcontractorTotalHeaderCell,
            this.subcontractorCommentsHeaderCell});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // lineNumberHeaderCell
            // 
            this.lineNumberHeaderCell.Dpi = 254F;
            this.lineNumberHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.lineNumberHeaderCell.Multiline = true;
            this.lineNumberHeaderCell.Name = "lineNumberHeaderCell";
            this.lineNumberHeaderCell.StylePriority.UseFont = false;
            this.lineNumberHeaderCell.Text = "Line #";
            this.lineNumberHeaderCell.Weight = 0.49915406061097806D;
            // 
            // itemNumberHeaderCell
            // 
            this.itemNumberHeaderCell.Dpi = 254F;
            this.itemNumberHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.itemNumberHeaderCell.Multiline = true;
            this.itemNumberHeaderCell.Name = "itemNumberHeaderCell";
            this.itemNumberHeaderCell.StylePriority.UseFont = false;
            this.itemNumberHeaderCell.Text = "Item #";
            this.itemNumberHeaderCell.Weight = 0.49915435567301014D;
            // 
            // descriptionHeaderCell
            // 
            this.descriptionHeaderCell.Dpi = 254F;
            this.descriptionHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.descriptionHeaderCell.Multiline = true;
            this.descriptionHeaderCell.Name = "descriptionHeaderCell";
            this.descriptionHeaderCell.StylePriority.UseFont = false;
            this.descriptionHeaderCell.Text = "Description";
            this.descriptionHeaderCell.Weight = 3.5D;
            // 
            // quantityHeaderCell
            // 
            this.quantityHeaderCell.Dpi = 254F;
            this.quantityHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.quantityHeaderCell.Multiline = true;
            this.quantityHeaderCell.Name = "quantityHeaderCell";
            this.quantityHeaderCell.StylePriority.UseFont = false;
            this.quantityHeaderCell.StylePriority.UseTextAlignment = false;
            this.quantityHeaderCell.Text = "Quantity";
            this.quantityHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quantityHeaderCell.Weight = 0.8481961055532996D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Dpi = 254F;
            this.xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell3.Multiline = true;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "Override Quantity";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell3.Weight = 0.8481961055532996D;
            // 
            // estimatedQuantityHeaderCell
            // 
            this.estimatedQuantityHeaderCell.Dpi = 254F;
            this.estimatedQuantityHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.estimatedQuantityHeaderCell.Multiline = true;
            this.estimatedQuantityHeaderCell.Name = "estimatedQuantityHeaderCell";
            this.estimatedQuantityHeaderCell.StylePriority.UseFont = false;
            this.estimatedQuantityHeaderCell.StylePriority.UseTextAlignment = false;
            this.estimatedQuantityHeaderCell.Text = "Estimated \r\nQuantity";
            this.estimatedQuantityHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.estimatedQuantityHeaderCell.Weight = 0.87074376397142708D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell5.Multiline = true;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "Override Estimated Quantity";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell5.Weight = 0.87074376397142708D;
            // 
            // rateSourceHeaderCell
            // 
            this.rateSourceHeaderCell.Dpi = 254F;
            this.rateSourceHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.rateSourceHeaderCell.Multiline = true;
            this.rateSourceHeaderCell.Name = "rateSourceHeaderCell";
            this.rateSourceHeaderCell.StylePriority.UseFont = false;
            this.rateSourceHeaderCell.StylePriority.UseTextAlignment = false;
            this.rateSourceHeaderCell.Text = "Rate Source";
            this.rateSourceHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.rateSourceHeaderCell.Weight = 1.2805054865902352D;
            // 
            // quotedRateHeaderCell
            // 
            this.quotedRateHeaderCell.Dpi = 254F;
            this.quotedRateHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.quotedRateHeaderCell.Multiline = true;
            this.quotedRateHeaderCell.Name = "quotedRateHeaderCell";
            this.quotedRateHeaderCell.Padding = new PaddingInfo(10, 72, 0, 0, 254F);
            this.quotedRateHeaderCell.StylePriority.UseFont = false;
            this.quotedRateHeaderCell.StylePriority.UsePadding = false;
            this.quotedRateHeaderCell.StylePriority.UseTextAlignment = false;
            this.quotedRateHeaderCell.Text = "Quoted Rate";
            this.quotedRateHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quotedRateHeaderCell.Weight = 1.5756262472938425D;
            // 
            // quotedTotalHeaderCell
            // 
            this.quotedTotalHeaderCell.Dpi = 254F;
            this.quotedTotalHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.quotedTotalHeaderCell.Multiline = true;
            this.quotedTotalHeaderCell.Name = "quotedTotalHeaderCell";
            this.quotedTotalHeaderCell.StylePriority.UseFont = false;
            this.quotedTotalHeaderCell.StylePriority.UseTextAlignment = false;
            this.quotedTotalHeaderCell.Text = "Effective\r\nFactor";
            this.quotedTotalHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quotedTotalHeaderCell.Weight = 0.95135878569855836D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell1.Multiline = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "Quoted Total";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell1.Weight = 1.19778098469289D;
            // 
            // independentCostEstimatePercentageHeaderCell
            // 
            this.independentCostEstimatePercentageHeaderCell.Dpi = 254F;
            this.independentCostEstimatePercentageHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.independentCostEstimatePercentageHeaderCell.Multiline = true;
            this.independentCostEstimatePercentageHeaderCell.Name = "independentCostEstimatePercentageHeaderCell";
            this.independentCostEstimatePercentageHeaderCell.StylePriority.UseFont = false;
            this.independentCostEstimatePercentageHeaderCell.StylePriority.UseTextAlignment = false;
            this.independentCostEstimatePercentageHeaderCell.Text = "Independent Cost Estimate Percentage";
            this.independentCostEstimatePercentageHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.independentCostEstimatePercentageHeaderCell.Weight = 1.1977797341992211D;
            // 
            // independentCostEstimateValueHeaderCell
            // 
            this.independentCostEstimateValueHeaderCell.Dpi = 254F;
            this.independentCostEstimateValueHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.independentCostEstimateValueHeaderCell.Multiline = true;
            this.independentCostEstimateValueHeaderCell.Name = "independentCostEstimateValueHeaderCell";
            this.independentCostEstimateValueHeaderCell.StylePriority.UseFont = false;
            this.independentCostEstimateValueHeaderCell.StylePriority.UseTextAlignment = false;
            this.independentCostEstimateValueHeaderCell.Text = "Independent Cost Estimate Value";
            this.independentCostEstimateValueHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.independentCostEstimateValueHeaderCell.Weight = 1.1977791089523866D;
            // 
            // quotedTotalIncludingIndependentValueHeaderCell
            // 
            this.quotedTotalIncludingIndependentValueHeaderCell.Dpi = 254F;
            this.quotedTotalIncludingIndependentValueHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.quotedTotalIncludingIndependentValueHeaderCell.Multiline = true;
            this.quotedTotalIncludingIndependentValueHeaderCell.Name = "quotedTotalIncludingIndependentValueHeaderCell";
            this.quotedTotalIncludingIndependentValueHeaderCell.StylePriority.UseFont = false;
            this.quotedTotalIncludingIndependentValueHeaderCell.StylePriority.UseTextAlignment = false;
            this.quotedTotalIncludingIndependentValueHeaderCell.Text = "Quoted Total Including Independent Value";
            this.quotedTotalIncludingIndependentValueHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.quotedTotalIncludingIndependentValueHeaderCell.Weight = 1.1977828604333933D;
            // 
            // costEstimateValueHeaderCell
            // 
            this.costEstimateValueHeaderCell.Dpi = 254F;
            this.costEstimateValueHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.costEstimateValueHeaderCell.Multiline = true;
            this.costEstimateValueHeaderCell.Name = "costEstimateValueHeaderCell";
            this.costEstimateValueHeaderCell.StylePriority.UseFont = false;
            this.costEstimateValueHeaderCell.StylePriority.UseTextAlignment = false;
            this.costEstimateValueHeaderCell.Text = "Cost Estimate Value";
            this.costEstimateValueHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.costEstimateValueHeaderCell.Weight = 1.1977791089523866D;
            // 
            // subcontractorTotalHeaderCell
            // 
            this.subcontractorTotalHeaderCell.Dpi = 254F;
            this.subcontractorTotalHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.subcontractorTotalHeaderCell.Multiline = true;
            this.subcontractorTotalHeaderCell.Name = "subcontractorTotalHeaderCell";
            this.subcontractorTotalHeaderCell.StylePriority.UseFont = false;
            this.subcontractorTotalHeaderCell.StylePriority.UseTextAlignment = false;
            this.subcontractorTotalHeaderCell.Text = "Subcontractor\r\nTotal";
            this.subcontractorTotalHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.subcontractorTotalHeaderCell.Weight = 1.195808330930248D;
            // 
            // subcontractorCommentsHeaderCell
            // 
            this.subcontractorCommentsHeaderCell.Dpi = 254F;
            this.subcontractorCommentsHeaderCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.subcontractorCommentsHeaderCell.Multiline = true;
            this.subcontractorCommentsHeaderCell.Name = "subcontractorCommentsHeaderCell";
            this.subcontractorCommentsHeaderCell.StylePriority.UseFont = false;
            this.subcontractorCommentsHeaderCell.StylePriority.UseTextAlignment = false;
            this.subcontractorCommentsHeaderCell.Text = "Comments";
            this.subcontractorCommentsHeaderCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.subcontractorCommentsHeaderCell.Weight = 2.0480108996995057D;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable3 });
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 40F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrTable3
            // 
            this.xrTable3.Dpi = 254F;
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0.00001525879F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.StyleName = "RowData_Totals";
            this.xrTable3.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new System.Drawing.SizeF(4806F, 40F);
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[]
            {
                this.footerTotalDataCell,
                this.footerTotalIndependentCostEstimatePercentageDataCell,
                this.footerTotalIndependentCostEstimateDataCell,
                this.footerTotalQuotedTotalIncludingIndependentValueDataCell,
                this.footerTotalCostEstimateValueDataCell,
                this.footerTotalSubcontractorDataCell,
                this.footerSpacerTotalLineBorder
            });
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // footerTotalDataCell
            // 
            this.footerTotalDataCell.Dpi = 254F;
            this.footerTotalDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Total]")});
            this.footerTotalDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerTotalDataCell.Multiline = true;
            this.footerTotalDataCell.Name = "footerTotalDataCell";
            this.footerTotalDataCell.StylePriority.UseFont = false;
            this.footerTotalDataCell.StylePriority.UseTextAlignment = false;
            this.footerTotalDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerTotalDataCell.Weight = 9.6483782011805056D;
            this.footerTotalDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // footerTotalIndependentCostEstimatePercentageDataCell
            // 
            this.footerTotalIndependentCostEstimatePercentageDataCell.Dpi = 254F;
            this.footerTotalIndependentCostEstimatePercentageDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalIndependentCostEstimatePercentage]")});
            this.footerTotalIndependentCostEstimatePercentageDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerTotalIndependentCostEstimatePercentageDataCell.Multiline = true;
            this.footerTotalIndependentCostEstimatePercentageDataCell.Name = "footerTotalIndependentCostEstimatePercentageDataCell";
            this.footerTotalIndependentCostEstimatePercentageDataCell.StylePriority.UseFont = false;
            this.footerTotalIndependentCostEstimatePercentageDataCell.StylePriority.UseTextAlignment = false;
            this.footerTotalIndependentCostEstimatePercentageDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerTotalIndependentCostEstimatePercentageDataCell.Weight = 0.89299149510622775D;
            this.footerTotalIndependentCostEstimatePercentageDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellPercentage);
            // 
            // footerTotalIndependentCostEstimateDataCell
            // 
            this.footerTotalIndependentCostEstimateDataCell.Dpi = 254F;
            this.footerTotalIndependentCostEstimateDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalIndependentCostEstimate]")});
            this.footerTotalIndependentCostEstimateDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerTotalIndependentCostEstimateDataCell.Multiline = true;
            this.footerTotalIndependentCostEstimateDataCell.Name = "footerTotalIndependentCostEstimateDataCell";
            this.footerTotalIndependentCostEstimateDataCell.StylePriority.UseFont = false;
            this.footerTotalIndependentCostEstimateDataCell.StylePriority.UseTextAlignment = false;
            this.footerTotalIndependentCostEstimateDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerTotalIndependentCostEstimateDataCell.Weight = 0.89299229535881847D;
            this.footerTotalIndependentCostEstimateDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // footerTotalQuotedTotalIncludingIndependentValueDataCell
            // 
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.Dpi = 254F;
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalQuotedTotalIncludingIndependentValue]")});
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.Multiline = true;
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.Name = "footerTotalQuotedTotalIncludingIndependentValueDataCell";
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.StylePriority.UseFont = false;
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.StylePriority.UseTextAlignment = false;
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.Weight = 0.89299388718971017D;
            this.footerTotalQuotedTotalIncludingIndependentValueDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // footerTotalCostEstimateValueDataCell
            // 
            this.footerTotalCostEstimateValueDataCell.Dpi = 254F;
            this.footerTotalCostEstimateValueDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalCostEstimateValue]")});
            this.footerTotalCostEstimateValueDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerTotalCostEstimateValueDataCell.Multiline = true;
            this.footerTotalCostEstimateValueDataCell.Name = "footerTotalCostEstimateValueDataCell";
            this.footerTotalCostEstimateValueDataCell.StylePriority.UseFont = false;
            this.footerTotalCostEstimateValueDataCell.StylePriority.UseTextAlignment = false;
            this.footerTotalCostEstimateValueDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerTotalCostEstimateValueDataCell.Weight = 0.89299296849592041D;
            this.footerTotalCostEstimateValueDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // footerTotalSubcontractorDataCell
            // 
            this.footerTotalSubcontractorDataCell.Dpi = 254F;
            this.footerTotalSubcontractorDataCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalSubcontractor]")});
            this.footerTotalSubcontractorDataCell.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerTotalSubcontractorDataCell.Multiline = true;
            this.footerTotalSubcontractorDataCell.Name = "footerTotalSubcontractorDataCell";
            this.footerTotalSubcontractorDataCell.StylePriority.UseFont = false;
            this.footerTotalSubcontractorDataCell.StylePriority.UseTextAlignment = false;
            this.footerTotalSubcontractorDataCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerTotalSubcontractorDataCell.Weight = 0.89152271235246628D;
            this.footerTotalSubcontractorDataCell.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTable4
            // 
            this.xrTable4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xrTable4.Dpi = 254F;
            this.xrTable4.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTable4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable4.Name = "xrTable4";
            this.xrTable4.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow5 });
            this.xrTable4.SizeF = new System.Drawing.SizeF(4806F, 40F);
            this.xrTable4.StylePriority.UseBackColor = false;
            this.xrTable4.StylePriority.UseFont = false;
            this.xrTable4.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.SubcontractorRowBeforePrint);
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell26,
            this.xrTableCell23,
            this.xrTableCell27});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.Dpi = 254F;
            this.xrTableCell26.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]")});
            this.xrTableCell26.Multiline = true;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell26.Weight = 2.6143107934048357D;
            // 
            // xrTableCell23
            // 
            this.xrTableCell23.Dpi = 254F;
            this.xrTableCell23.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Description]")});
            this.xrTableCell23.Multiline = true;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.StylePriority.UseTextAlignment = false;
            this.xrTableCell23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell23.Weight = 5.220333182290434D;
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.Dpi = 254F;
            this.xrTableCell27.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif([IsExcluded], \'Excluded\', [SelectedText])")});
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.StylePriority.UseTextAlignment = false;
            this.xrTableCell27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell27.Weight = 4.934393539912896D;
            // 
            // ShowSelected
            // 
            this.ShowSelected.DataMember = "Subcontractors";
            this.ShowSelected.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.ShowSelected.Name = "ShowSelected";
            // 
            // cellBackgroundHighlightStyle
            // 
            this.cellBackgroundHighlightStyle.BackColor = System.Drawing.Color.Transparent;
            this.cellBackgroundHighlightStyle.Name = "cellBackgroundHighlightStyle";
            // 
            // footerSpacerTotalLineBorder
            // 
            this.footerSpacerTotalLineBorder.Dpi = 254F;
            this.footerSpacerTotalLineBorder.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.footerSpacerTotalLineBorder.Multiline = true;
            this.footerSpacerTotalLineBorder.Name = "footerSpacerTotalLineBorder";
            this.footerSpacerTotalLineBorder.StylePriority.UseFont = false;
            this.footerSpacerTotalLineBorder.StylePriority.UseTextAlignment = false;
            this.footerSpacerTotalLineBorder.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.footerSpacerTotalLineBorder.Weight = 1.5268734201633085D;
            // 
            // SubcontractorSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.DetailReport});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { this.objectDataSource1 });
            this.DataSource = this.objectDataSource1;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(101F, 93F, 100F, 100F);
            this.PageWidth = 5000;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number,
            this.cellBackgroundHighlightStyle});
            this.Version = "24.2";
            this.Controls.SetChildIndex(this.DetailReport, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand SubContractorDetailBand;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell lineNumberHeaderCell;
        private XRTableCell itemNumberHeaderCell;
        private XRTableCell descriptionHeaderCell;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell lineNumberDataCell;
        private XRTableCell itemNumberDataCell;
        private XRTableCell descriptionDataCell;
        private XRTableCell quantityDataCell;
        private XRTableCell quotedRateDataCell;
        private XRTableCell resourceStateDataCell;
        private XRTableCell quotedTotalDataCell;
        private XRTableCell independentCostEstimatePercentageDataCell;
        private XRTableCell independentCostEstimateValueDataCell;
        private XRTableCell quotedTotalIncludingIndependentValueDataCell;
        private XRTableCell costEstimateValueDataCell;
        private XRTableCell subcontractorTotalDataCell;
        private XRTableCell quantityHeaderCell;
        private XRTableCell quotedRateHeaderCell;
        private XRTableCell quotedTotalHeaderCell;
        private XRTableCell independentCostEstimatePercentageHeaderCell;
        private XRTableCell independentCostEstimateValueHeaderCell;
        private XRTableCell quotedTotalIncludingIndependentValueHeaderCell;
        private XRTableCell costEstimateValueHeaderCell;
        private XRTableCell subcontractorTotalHeaderCell;
        private XRTable xrTable4;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell27;
        private FormattingRule ShowSelected;
        private XRTableCell rateSourceDataCell;
        private XRTableCell rateSourceHeaderCell;
        private XRPageBreak xrPageBreak1;
        private ReportFooterBand ReportFooter;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell footerTotalDataCell;
        private XRTableCell footerTotalIndependentCostEstimatePercentageDataCell;
        private XRTableCell footerTotalIndependentCostEstimateDataCell;
        private XRTableCell footerTotalQuotedTotalIncludingIndependentValueDataCell;
        private XRTableCell footerTotalCostEstimateValueDataCell;
        private XRTableCell footerTotalSubcontractorDataCell;
        private XRControlStyle cellBackgroundHighlightStyle;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell estimatedQuantityDataCell;
        private XRTableCell estimatedQuantityHeaderCell;
        private XRTableCell subcontractorCommentsHeaderCell;
        private XRTableCell subcontractorCommentsDataCell;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell5;
        private XRTableCell footerSpacerTotalLineBorder;
    }
}
