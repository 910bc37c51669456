/*
 * Builds a DevExpress report for a project analysis model: a fixed header row gets one extra
 * right-aligned column for each selected unit and then each selected factor, and the page is
 * widened for every column added. Item rows print through a subreport created per row. A currency
 * summary subreport appears only when the model asks for it. The signature band prints only when
 * signatures are enabled and present. The model is kept so the BeforePrint handlers can decide
 * visibility and subreport sources while the document is generated.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectAnalysis;

public class ProjectAnalysisReport : ExpertEstimationReport
{
    /// <summary>
    /// Read by the BeforePrint handlers for visibility flags and to build subreports.
    /// </summary>
    private readonly ProjectAnalysisReportModel _reportModel;
    private IContainer components;
    private ObjectDataSource objectDataSource1;
    private XRTable tableColumnHeaders;
    private XRTableRow xrTableRow1;
    private XRTableCell xrTableCell1;
    private XRTableCell xrTableCell3;
    private XRTableCell xrTableCell4;
    private XRTableCell xrTableCell5;
    private XRTableCell xrTableCell6;
    private XRTableCell xrTableCell7;
    private FormattingRule HasSubItems;
    private DetailReportBand DetailReport;
    private DetailBand Detail1;
    private XRSubreport subItemsSubReport;
    private DetailReportBand currencyDetailReport;
    private DetailBand currencyDetail;
    private XRSubreport subCurrencySummarySubReport;
    private FormattingRule ShowCurrencyReport;
    private DetailReportBand SignatureReport;
    private DetailBand Detail3;
    private XRTable xrTable15;
    private XRTableRow xrTableRow29;
    private XRTableCell xrTableCell281;
    private XRTableCell xrTableCell282;
    private XRTableCell xrTableCell241;
    private XRTableCell xrTableCell287;
    private XRTableCell xrTableCell242;
    private XRTableCell xrTableCell288;
    private XRTableCell xrTableCell289;
    private XRTableCell xrTableCell290;
    private XRTableCell xrTableCell2;
    private XRTableCell xrTableCell8;
    private XRTableCell xrTableCell9;
    private XRTableCell xrTableCell10;
    private XRTableCell xrTableCell12;
    private XRTableCell xrTableCell11;

    /// <summary>
    /// InitializeComponent must run first because it creates the header table that AddTotalColumn
    /// extends. The data source is then a one-element array, so the master prints once and the
    /// detail bands bind to that model's Items and Signatures.
    /// </summary>
    public ProjectAnalysisReport(ProjectAnalysisReportModel reportModel)
        : base(reportModel)
    {
        this.InitializeComponent();
        DataSource = new[] { reportModel };
        _reportModel = reportModel;

        foreach (string reportCurrency in reportModel.SelectedUnits)
        {
            this.AddTotalColumn(reportCurrency, TextAlignment.MiddleRight);
        }

        foreach (var factor in reportModel.SelectedFactors)
        {
            this.AddTotalColumn(factor.Name, TextAlignment.MiddleRight);
        }
    }

    /// <summary>
    /// The page is widened before the cell is inserted, so the measured width comes from a cell
    /// already in the header. For example, a 150-wide cell on a 3370-wide page makes it 3520.
    /// </summary>
    private void AddTotalColumn(
        string columnName,
        TextAlignment textAlignment)
    {
        AdjustPageWidth();
        AddHeaderTableCell(columnName, textAlignment);
    }

    private void AdjustPageWidth()
    {
        // The cell chosen by GetTableCellFromEnd(0) sets how much the page grows.
        XRControl detailCell = this.tableColumnHeaders.GetTableCellFromEnd(0);
        int cellWidthTakenFromDetail = detailCell.Width;
        this.PageWidth += cellWidthTakenFromDetail;
    }

    private void AddHeaderTableCell(string columnName, TextAlignment textAlignment)
    {
        XRControl headerTableCell = tableColumnHeaders.InsertTableCell(textAlignment, false);

        headerTableCell.Text = columnName;
    }

    /// <summary>
    /// By this point the constructor has added all dynamic columns, so ResizeToA4 sees the final
    /// page width.
    /// </summary>
    private void ProjectAnalysisReport_BeforePrint(object sender, CancelEventArgs e)
    {
        ResizeToA4();
    }

    /// <summary>
    /// Runs once per row of Items, and each row gets a fresh subreport whose only data is that
    /// item. Rows that are not ProjectAnalysisItemModel return early and leave the previous
    /// subreport source in place.
    /// </summary>
    private void Detail1_BeforePrint(object sender, CancelEventArgs e)
    {
        if (DetailReport.GetCurrentRow() is not ProjectAnalysisItemModel item)
        {
            return;
        }

        // Update the subItemsSubReport with data source data
        subItemsSubReport.ReportSource = new ProjectAnalysisSubReport(_reportModel)
        {
            DataSource = new[] { item }
        };
    }

    /// <summary>
    /// InitializeComponent hides this band. The band and its detail are both set from the flag, and
    /// the currency subreport is created only when shown.
    /// </summary>
    private void currencyDetailReport_BeforePrint(object sender, CancelEventArgs e)
    {
        currencyDetailReport.Visible = _reportModel.ShowCurrencyReport;
        currencyDetail.Visible = _reportModel.ShowCurrencyReport;
        if (!_reportModel.ShowCurrencyReport)
        {
            return;
        }

        subCurrencySummarySubReport.ReportSource = new ProjectAnalysisCurrencySubReport(_reportModel);
    }

    private void SignatureReport_BeforePrint(object sender, CancelEventArgs e)
    {
        // Hides the band when signatures are turned off or the list is empty, so no empty
        // signature block prints.
        SignatureReport.Visible = _reportModel.ShowSignatures && _reportModel.Signatures.Any();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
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
        components = new System.ComponentModel.Container();
        objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
        tableColumnHeaders = new DevExpress.XtraReports.UI.XRTable();
        xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
        xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
        HasSubItems = new DevExpress.XtraReports.UI.FormattingRule();
        DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
        Detail1 = new DevExpress.XtraReports.UI.DetailBand();
        subItemsSubReport = new DevExpress.XtraReports.UI.XRSubreport();
        currencyDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
        currencyDetail = new DevExpress.XtraReports.UI.DetailBand();
        subCurrencySummarySubReport = new DevExpress.XtraReports.UI.XRSubreport();
        ShowCurrencyReport = new DevExpress.XtraReports.UI.FormattingRule();
        SignatureReport = new DevExpress.XtraReports.UI.DetailReportBand();
        Detail3 = new DevExpress.XtraReports.UI.DetailBand();
        xrTable15 = new DevExpress.XtraReports.UI.XRTable();
        xrTableRow29 = new DevExpress.XtraReports.UI.XRTableRow();
        xrTableCell281 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell282 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell241 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell287 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell242 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell288 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell289 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell290 = new DevExpress.XtraReports.UI.XRTableCell();
        xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
        ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tableColumnHeaders).BeginInit();
        ((System.ComponentModel.ISupportInitialize)xrTable15).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        // 
        // Detail
        // 
        this.Detail.Visible = false;
        // 
        // PageHeader
        // 
        this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { tableColumnHeaders });
        this.PageHeader.HeightF = 120F;
        this.PageHeader.Controls.SetChildIndex(this.tableColumnHeaders, 0);
        // 
        // objectDataSource1
        // 
        this.objectDataSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis.ProjectAnalysisReportModel);
        this.objectDataSource1.Name = "objectDataSource1";
        // 
        // tableColumnHeaders
        // 
        this.tableColumnHeaders.Dpi = 254F;
        this.tableColumnHeaders.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80F);
        this.tableColumnHeaders.Name = "tableColumnHeaders";
        this.tableColumnHeaders.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
        this.tableColumnHeaders.SizeF = new System.Drawing.SizeF(3170F, 40F);
        this.tableColumnHeaders.StyleName = "ColumnHeaders";
        // 
        // xrTableRow1
        // 
        this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCell3, xrTableCell4, xrTableCell2, xrTableCell8, xrTableCell9, xrTableCell5, xrTableCell10, xrTableCell6, xrTableCell7, xrTableCell11 });
        this.xrTableRow1.Dpi = 254F;
        this.xrTableRow1.Name = "xrTableRow1";
        this.xrTableRow1.Weight = 1D;
        // 
        // xrTableCell1
        // 
        this.xrTableCell1.Dpi = 254F;
        this.xrTableCell1.Name = "xrTableCell1";
        this.xrTableCell1.Text = "Detail";
        this.xrTableCell1.Weight = 1.9235225758401646D;
        // 
        // xrTableCell3
        // 
        this.xrTableCell3.Dpi = 254F;
        this.xrTableCell3.Name = "xrTableCell3";
        this.xrTableCell3.StylePriority.UseTextAlignment = false;
        this.xrTableCell3.Text = "Labour";
        this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell3.Weight = 0.5431122820208947D;
        // 
        // xrTableCell4
        // 
        this.xrTableCell4.Dpi = 254F;
        this.xrTableCell4.Name = "xrTableCell4";
        this.xrTableCell4.StylePriority.UseTextAlignment = false;
        this.xrTableCell4.Text = "Material";
        this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell4.Weight = 0.5431122760039673D;
        // 
        // xrTableCell2
        // 
        this.xrTableCell2.Dpi = 254F;
        this.xrTableCell2.Multiline = true;
        this.xrTableCell2.Name = "xrTableCell2";
        this.xrTableCell2.StylePriority.UseTextAlignment = false;
        this.xrTableCell2.Text = "Plant";
        this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell2.Weight = 0.5431122760039673D;
        // 
        // xrTableCell8
        // 
        this.xrTableCell8.Dpi = 254F;
        this.xrTableCell8.Multiline = true;
        this.xrTableCell8.Name = "xrTableCell8";
        this.xrTableCell8.StylePriority.UseTextAlignment = false;
        this.xrTableCell8.Text = "Subcontract";
        this.xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell8.Weight = 0.5431122760039673D;
        // 
        // xrTableCell9
        // 
        this.xrTableCell9.Dpi = 254F;
        this.xrTableCell9.Multiline = true;
        this.xrTableCell9.Name = "xrTableCell9";
        this.xrTableCell9.StylePriority.UseTextAlignment = false;
        this.xrTableCell9.Text = "Other";
        this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell9.Weight = 0.5431122760039673D;
        // 
        // xrTableCell5
        // 
        this.xrTableCell5.Dpi = 254F;
        this.xrTableCell5.Name = "xrTableCell5";
        this.xrTableCell5.StylePriority.UseTextAlignment = false;
        this.xrTableCell5.Text = "Total";
        this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell5.Weight = 0.5069046396941793D;
        // 
        // xrTableCell10
        // 
        this.xrTableCell10.Dpi = 254F;
        this.xrTableCell10.Multiline = true;
        this.xrTableCell10.Name = "xrTableCell10";
        this.xrTableCell10.StylePriority.UseTextAlignment = false;
        this.xrTableCell10.Text = "% DC";
        this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell10.Weight = 0.5069046396941793D;
        // 
        // xrTableCell6
        // 
        this.xrTableCell6.Dpi = 254F;
        this.xrTableCell6.Name = "xrTableCell6";
        this.xrTableCell6.StylePriority.UseTextAlignment = false;
        this.xrTableCell6.Text = "% TC";
        this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell6.Weight = 0.5069046396941793D;
        // 
        // xrTableCell7
        // 
        this.xrTableCell7.Dpi = 254F;
        this.xrTableCell7.Name = "xrTableCell7";
        this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        this.xrTableCell7.StylePriority.UsePadding = false;
        this.xrTableCell7.StylePriority.UseTextAlignment = false;
        this.xrTableCell7.Text = "% CV";
        this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell7.Weight = 0.5069046396941793D;
        // 
        // xrTableCell11
        // 
        this.xrTableCell11.Dpi = 254F;
        this.xrTableCell11.Multiline = true;
        this.xrTableCell11.Name = "xrTableCell11";
        this.xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        this.xrTableCell11.StylePriority.UsePadding = false;
        this.xrTableCell11.StylePriority.UseTextAlignment = false;
        this.xrTableCell11.Text = "% Parent";
        this.xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell11.Weight = 0.5069046396941793D;
        // 
        // HasSubItems
        // 
        this.HasSubItems.DataMember = "Items";
        this.HasSubItems.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
        this.HasSubItems.Name = "HasSubItems";
        // 
        // DetailReport
        // 
        this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
        this.DetailReport.DataMember = "Items";
        this.DetailReport.DataSource = this.objectDataSource1;
        this.DetailReport.Dpi = 254F;
        this.DetailReport.Level = 0;
        this.DetailReport.Name = "DetailReport";
        // 
        // Detail1
        // 
        this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.subItemsSubReport });
        this.Detail1.Dpi = 254F;
        this.Detail1.HeightF = 40F;
        this.Detail1.Name = "Detail1";
        this.Detail1.BeforePrint += Detail1_BeforePrint;
        // 
        // subItemsSubReport
        // 
        this.subItemsSubReport.Dpi = 254F;
        this.subItemsSubReport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.subItemsSubReport.Name = "subItemsSubReport";
        this.subItemsSubReport.SizeF = new System.Drawing.SizeF(2920F, 40F);
        // 
        // currencyDetailReport
        // 
        this.currencyDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { currencyDetail });
        this.currencyDetailReport.Dpi = 254F;
        this.currencyDetailReport.Level = 1;
        this.currencyDetailReport.Name = "currencyDetailReport";
        this.currencyDetailReport.Visible = false;
        this.currencyDetailReport.BeforePrint += currencyDetailReport_BeforePrint;
        // 
        // currencyDetail
        // 
        this.currencyDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.subCurrencySummarySubReport });
        this.currencyDetail.Dpi = 254F;
        this.currencyDetail.HeightF = 120F;
        this.currencyDetail.Name = "currencyDetail";
        // 
        // subCurrencySummarySubReport
        // 
        this.subCurrencySummarySubReport.Dpi = 254F;
        this.subCurrencySummarySubReport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 79.99996F);
        this.subCurrencySummarySubReport.Name = "subCurrencySummarySubReport";
        this.subCurrencySummarySubReport.SizeF = new System.Drawing.SizeF(2940F, 40F);
        // 
        // ShowCurrencyReport
        // 
        this.ShowCurrencyReport.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
        this.ShowCurrencyReport.Name = "ShowCurrencyReport";
        // 
        // SignatureReport
        // 
        this.SignatureReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail3 });
        this.SignatureReport.DataMember = "Signatures";
        this.SignatureReport.DataSource = this.objectDataSource1;
        this.SignatureReport.Dpi = 254F;
        this.SignatureReport.Level = 2;
        this.SignatureReport.Name = "SignatureReport";
        this.SignatureReport.BeforePrint += SignatureReport_BeforePrint;
        // 
        // Detail3
        // 
        this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable15 });
        this.Detail3.Dpi = 254F;
        this.Detail3.HeightF = 80F;
        this.Detail3.HierarchyPrintOptions.Indent = 50.8F;
        this.Detail3.Name = "Detail3";
        // 
        // xrTable15
        // 
        this.xrTable15.Dpi = 254F;
        this.xrTable15.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
        this.xrTable15.Name = "xrTable15";
        this.xrTable15.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow29 });
        this.xrTable15.SizeF = new System.Drawing.SizeF(3169.748F, 40F);
        // 
        // xrTableRow29
        // 
        this.xrTableRow29.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell281, this.xrTableCell282, this.xrTableCell241, this.xrTableCell287, this.xrTableCell242, this.xrTableCell288, this.xrTableCell289, this.xrTableCell290, this.xrTableCell12 });
        this.xrTableRow29.Dpi = 254F;
        this.xrTableRow29.Name = "xrTableRow29";
        this.xrTableRow29.Weight = 1D;
        // 
        // xrTableCell281
        // 
        this.xrTableCell281.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
        this.xrTableCell281.Borders = DevExpress.XtraPrinting.BorderSide.None;
        this.xrTableCell281.Dpi = 254F;
        this.xrTableCell281.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0))));
        this.xrTableCell281.Name = "xrTableCell281";
        this.xrTableCell281.StylePriority.UseBackColor = false;
        this.xrTableCell281.StylePriority.UseBorderDashStyle = false;
        this.xrTableCell281.StylePriority.UseBorders = false;
        this.xrTableCell281.StylePriority.UseFont = false;
        this.xrTableCell281.StylePriority.UseTextAlignment = false;
        this.xrTableCell281.Text = "[Name]";
        this.xrTableCell281.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell281.Weight = 0.30656958545004875D;
        // 
        // xrTableCell282
        // 
        this.xrTableCell282.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
        this.xrTableCell282.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
        this.xrTableCell282.Dpi = 254F;
        this.xrTableCell282.Name = "xrTableCell282";
        this.xrTableCell282.StylePriority.UseBorderDashStyle = false;
        this.xrTableCell282.StylePriority.UseBorders = false;
        this.xrTableCell282.StylePriority.UseTextAlignment = false;
        this.xrTableCell282.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        this.xrTableCell282.Weight = 0.54709715015937317D;
        // 
        // xrTableCell241
        // 
        this.xrTableCell241.Dpi = 254F;
        this.xrTableCell241.Name = "xrTableCell241";
        this.xrTableCell241.StylePriority.UseTextAlignment = false;
        this.xrTableCell241.Text = "Date";
        this.xrTableCell241.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell241.Weight = 0.23826717004879439D;
        // 
        // xrTableCell287
        // 
        this.xrTableCell287.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
        this.xrTableCell287.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
        this.xrTableCell287.Dpi = 254F;
        this.xrTableCell287.Name = "xrTableCell287";
        this.xrTableCell287.StylePriority.UseBorderDashStyle = false;
        this.xrTableCell287.StylePriority.UseBorders = false;
        this.xrTableCell287.StylePriority.UseTextAlignment = false;
        this.xrTableCell287.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell287.Weight = 0.47653431493081055D;
        // 
        // xrTableCell242
        // 
        this.xrTableCell242.Dpi = 254F;
        this.xrTableCell242.Name = "xrTableCell242";
        this.xrTableCell242.Weight = 0.8036101725793887D;
        // 
        // xrTableCell288
        // 
        this.xrTableCell288.Dpi = 254F;
        this.xrTableCell288.Name = "xrTableCell288";
        this.xrTableCell288.StylePriority.UseTextAlignment = false;
        this.xrTableCell288.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell288.Weight = 0.21660651563615616D;
        // 
        // xrTableCell289
        // 
        this.xrTableCell289.Dpi = 254F;
        this.xrTableCell289.Name = "xrTableCell289";
        this.xrTableCell289.StylePriority.UseTextAlignment = false;
        this.xrTableCell289.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell289.Weight = 0.21660651563615624D;
        // 
        // xrTableCell290
        // 
        this.xrTableCell290.Dpi = 254F;
        this.xrTableCell290.Name = "xrTableCell290";
        this.xrTableCell290.StylePriority.UseTextAlignment = false;
        this.xrTableCell290.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell290.Weight = 0.05237210192179331D;
        // 
        // xrTableCell12
        // 
        this.xrTableCell12.Dpi = 254F;
        this.xrTableCell12.Multiline = true;
        this.xrTableCell12.Name = "xrTableCell12";
        this.xrTableCell12.StylePriority.UseTextAlignment = false;
        this.xrTableCell12.Text = "\r\n";
        this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell12.Weight = 0.6128646134624438D;
        // 
        // ProjectAnalysisReport
        // 
        this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail, this.PageHeader, this.PageFooter, this.DetailReport, this.currencyDetailReport, this.SignatureReport });
        this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { this.objectDataSource1 });
        this.DataSource = this.objectDataSource1;
        this.PageWidth = 3370;
        this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
        this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { this.GroupHeader, this.HeaderRow, this.ColumnHeaders, this.RowData, this.RowData_OddRow, this.RowData_Totals, this.CellData_Number });
        this.Version = "23.2";
        this.BeforePrint += ProjectAnalysisReport_BeforePrint;
        this.Controls.SetChildIndex(this.SignatureReport, 0);
        this.Controls.SetChildIndex(this.currencyDetailReport, 0);
        this.Controls.SetChildIndex(this.DetailReport, 0);
        this.Controls.SetChildIndex(this.PageFooter, 0);
        this.Controls.SetChildIndex(this.PageHeader, 0);
        this.Controls.SetChildIndex(this.Detail, 0);
        ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
        ((System.ComponentModel.ISupportInitialize)tableColumnHeaders).EndInit();
        ((System.ComponentModel.ISupportInitialize)xrTable15).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();

    }

    #endregion
}
