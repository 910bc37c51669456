#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetValues;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using ExpressionBinding = DevExpress.XtraReports.UI.ExpressionBinding;

#endregion

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeSet;

public class CodeSetReport : ExpertEstimationReport {
    #region Fields

    private readonly CodeSetReportModel _reportModel;
    private IContainer? components;
    private DetailBand DetailReport;
    private XRTable tableHeader;
    private XRTableRow xrTableRow1;
    private XRTableCell xrTableCell1;
    private XRTableCell xrTableCell2;
    private XRTableCell xrTableCell6;
    private XRTableCell xrTableCell5;
    private XRTableCell xrTableCell3;
    private XRTableCell xrTableCell7;
    private XRTableCell xrTableCell10;
    private XRTableCell xrTableCell9;
    private XRTableCell xrTableCell8;
    private XRTableCell xrTableCell11;
    private XRTableCell xrTableCell12;
    private XRTableCell xrTableCell13;
    private XRSubreport subPageFooter;
    private BindingSource bindingSource1;
    private XRTableCell xrTableCell4;
    private XRSubreport subCodeDetails;
    private DetailReportBand CodesDetailReport;
    private DetailBand CodeDetailReport;

    #endregion

    #region Constructors

    public CodeSetReport(CodeSetReportModel reportModel) : base(reportModel) {
        InitializeComponent();
        DataSource = new[] { reportModel };
        _reportModel = reportModel;
        foreach (string unitColumn in reportModel.DisplayedUnitColumns) {
            AddTotalColumn(unitColumn, TextAlignment.MiddleRight);
        }

        foreach (IHaveIdAndName carbonFactorColumn in reportModel.DisplayedCarbonFactorColumns) {
            AddTotalColumn(carbonFactorColumn.Name, TextAlignment.MiddleRight);
        }
    }

    #endregion

    #region Private Methods

    private void AddTotalColumn(string columnName, TextAlignment textAlignment) {
        AdjustPageWidth();
        AddHeaderTableCell(columnName, textAlignment);
    }

    private void AdjustPageWidth() {
        int defaultCountTableCellWidth = tableHeader.GetTableCellFromEnd(0).Width;
        PageWidth = checked(PageWidth + defaultCountTableCellWidth);
    }

    private void AddHeaderTableCell(string columnName, TextAlignment textAlignment) {
        tableHeader.InsertTableCellToPenultimatePosition(textAlignment).Text = columnName;
    }

    private void CodeDetailReportBeforePrint(object sender, CancelEventArgs e) {
        if (CodesDetailReport.GetCurrentRow() is not CodeSetReportItemModel reportModel) {
            return;
        }

        subCodeDetails.ReportSource = new CodeDetailSubreport(_reportModel) { DataSource = new[] { reportModel } };
    }

    protected override void OnAfterPrint(EventArgs e) {
        base.OnAfterPrint(e);

        ResizeToA4();
    }

    #endregion

    #region Base Class Methods

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        components = new Container();
        DetailReport = new DetailBand();
        CodesDetailReport = new DetailReportBand();
        CodeDetailReport = new DetailBand();
        subCodeDetails = new XRSubreport();
        bindingSource1 = new BindingSource(components);
        tableHeader = new XRTable();
        xrTableRow1 = new XRTableRow();
        xrTableCell1 = new XRTableCell();
        xrTableCell4 = new XRTableCell();
        xrTableCell2 = new XRTableCell();
        xrTableCell6 = new XRTableCell();
        xrTableCell5 = new XRTableCell();
        xrTableCell3 = new XRTableCell();
        xrTableCell7 = new XRTableCell();
        xrTableCell10 = new XRTableCell();
        xrTableCell9 = new XRTableCell();
        xrTableCell8 = new XRTableCell();
        xrTableCell11 = new XRTableCell();
        xrTableCell12 = new XRTableCell();
        xrTableCell13 = new XRTableCell();
        subPageFooter = new XRSubreport();
        ((ISupportInitialize)bindingSource1).BeginInit();
        ((ISupportInitialize)tableHeader).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        // 
        // PageHeader
        // 
        PageHeader.Controls.AddRange(new XRControl[] { tableHeader });
        PageHeader.HeightF = 100F;
        PageHeader.PrintOn = PrintOnPages.NotWithReportFooter;
        PageHeader.Controls.SetChildIndex(tableHeader, 0);
        // 
        // DetailReport
        // 
        DetailReport.Dpi = 254F;
        DetailReport.HeightF = 0F;
        DetailReport.Name = "DetailReport";
        DetailReport.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
        DetailReport.TextAlignment = TextAlignment.TopLeft;
        // 
        // CodesDetailReport
        // 
        CodesDetailReport.Bands.AddRange(new Band[] { CodeDetailReport });
        CodesDetailReport.DataMember = "Codes";
        CodesDetailReport.DataSource = bindingSource1;
        CodesDetailReport.Dpi = 254F;
        CodesDetailReport.Level = 0;
        CodesDetailReport.Name = "CodesDetailReport";
        CodeDetailReport.Controls.AddRange(new XRControl[] { subCodeDetails });
        CodeDetailReport.Dpi = 254F;
        CodeDetailReport.EvenStyleName = "RowData";
        CodeDetailReport.HeightF = 40F;
        CodeDetailReport.Name = "CodeDetailReport";
        CodeDetailReport.OddStyleName = "RowData_OddRow";
        CodeDetailReport.BeforePrint += CodeDetailReportBeforePrint;
        // 
        // subCodeDetails
        // 
        subCodeDetails.Dpi = 254F;
        subCodeDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        subCodeDetails.Name = "subCodeDetails";
        subCodeDetails.SizeF = new SizeF(2950F, 40F);
        // 
        // bindingSource1
        // 
        bindingSource1.DataSource = typeof(CodeSetReportModel);
        // 
        // tableHeader
        // 
        tableHeader.Dpi = 254F;
        tableHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 60F);
        tableHeader.Name = "tableHeader";
        tableHeader.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
        tableHeader.SizeF = new SizeF(2950F, 40F);
        tableHeader.StyleName = "ColumnHeaders";
        // 
        // xrTableRow1
        // 
        xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell4, xrTableCell2, xrTableCell6, xrTableCell5, xrTableCell3, xrTableCell7, xrTableCell10, xrTableCell9, xrTableCell8, xrTableCell11, xrTableCell12, xrTableCell13 });
        xrTableRow1.Dpi = 254F;
        xrTableRow1.Name = "xrTableRow1";
        xrTableRow1.Weight = 1D;
        // 
        // xrTableCell1
        // 
        xrTableCell1.Dpi = 254F;
        xrTableCell1.Name = "xrTableCell1";
        xrTableCell1.Text = "Code Path";
        xrTableCell1.Weight = 0.4548736572265625D;
        // 
        // xrTableCell4
        // 
        xrTableCell4.Dpi = 254F;
        xrTableCell4.Name = "xrTableCell4";
        xrTableCell4.Text = "Description";
        xrTableCell4.Weight = 0.44404333231681525D;
        // 
        // xrTableCell2
        // 
        xrTableCell2.Dpi = 254F;
        xrTableCell2.Name = "xrTableCell2";
        xrTableCell2.Text = "Unit";
        xrTableCell2.Weight = 0.17328519580166263D;
        // 
        // xrTableCell6
        // 
        xrTableCell6.Dpi = 254F;
        xrTableCell6.Name = "xrTableCell6";
        xrTableCell6.StylePriority.UseTextAlignment = false;
        xrTableCell6.Text = "Quantity";
        xrTableCell6.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell6.Weight = 0.17328519580166263D;
        // 
        // xrTableCell5
        // 
        xrTableCell5.Dpi = 254F;
        xrTableCell5.Name = "xrTableCell5";
        xrTableCell5.StylePriority.UseTextAlignment = false;
        xrTableCell5.Text = "Labour";
        xrTableCell5.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell5.Weight = 0.19494584286686323D;
        // 
        // xrTableCell3
        // 
        xrTableCell3.Dpi = 254F;
        xrTableCell3.Name = "xrTableCell3";
        xrTableCell3.StylePriority.UseTextAlignment = false;
        xrTableCell3.Text = "Material";
        xrTableCell3.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell3.Weight = 0.19494584286686314D;
        // 
        // xrTableCell7
        // 
        xrTableCell7.Dpi = 254F;
        xrTableCell7.Name = "xrTableCell7";
        xrTableCell7.StylePriority.UseTextAlignment = false;
        xrTableCell7.Text = "Plant";
        xrTableCell7.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell7.Weight = 0.19494584562115722D;
        // 
        // xrTableCell10
        // 
        xrTableCell10.Dpi = 254F;
        xrTableCell10.Name = "xrTableCell10";
        xrTableCell10.StylePriority.UseTextAlignment = false;
        xrTableCell10.Text = "Subcontract";
        xrTableCell10.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell10.Weight = 0.1949458456211572D;
        // 
        // xrTableCell9
        // 
        xrTableCell9.Dpi = 254F;
        xrTableCell9.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ReportInformation].[OtherResourceTypeTitle]")});
        xrTableCell9.Name = "xrTableCell9";
        xrTableCell9.StylePriority.UseTextAlignment = false;
        xrTableCell9.Text = "Other";
        xrTableCell9.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell9.Weight = 0.19494584286686306D;
        // 
        // xrTableCell8
        // 
        xrTableCell8.Dpi = 254F;
        xrTableCell8.Name = "xrTableCell8";
        xrTableCell8.StylePriority.UseTextAlignment = false;
        xrTableCell8.Text = "Rate";
        xrTableCell8.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell8.Weight = 0.19494584286686317D;
        // 
        // xrTableCell11
        // 
        xrTableCell11.Dpi = 254F;
        xrTableCell11.Name = "xrTableCell11";
        xrTableCell11.StylePriority.UseTextAlignment = false;
        xrTableCell11.Text = "Total";
        xrTableCell11.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell11.Weight = 0.19494584562115724D;
        // 
        // xrTableCell12
        // 
        xrTableCell12.Dpi = 254F;
        xrTableCell12.Name = "xrTableCell12";
        xrTableCell12.StylePriority.UseTextAlignment = false;
        xrTableCell12.Text = "Sell Rate";
        xrTableCell12.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell12.Weight = 0.1949458469983042D;
        // 
        // xrTableCell13
        // 
        xrTableCell13.Dpi = 254F;
        xrTableCell13.Name = "xrTableCell13";
        xrTableCell13.StylePriority.UseTextAlignment = false;
        xrTableCell13.Text = "Sell Total";
        xrTableCell13.TextAlignment = TextAlignment.MiddleRight;
        xrTableCell13.Weight = 0.19494586352406854D;
        // 
        // subPageFooter
        // 
        subPageFooter.Dpi = 254F;
        subPageFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        subPageFooter.Name = "subPageFooter";
        subPageFooter.ReportSource = new PageFooter();
        subPageFooter.SizeF = new SizeF(2950F, 40F);
        // 
        // CodeSetReport
        // 
        Bands.AddRange(new Band[] { Detail, CodesDetailReport, PageHeader, PageFooter });
        DataSource = bindingSource1;
        PageWidth = 3150;
        PaperKind = DXPaperKind.Custom;
        SnapGridSize = 31.75F;
        StyleSheet.AddRange(new XRControlStyle[] { GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals, CellData_Number });
        Version = "23.2";
        Controls.SetChildIndex(PageFooter, 0);
        Controls.SetChildIndex(PageHeader, 0);
        Controls.SetChildIndex(CodesDetailReport, 0);
        Controls.SetChildIndex(Detail, 0);
        ((ISupportInitialize)bindingSource1).EndInit();
        ((ISupportInitialize)tableHeader).EndInit();
        ((ISupportInitialize)this).EndInit();
    }

    #endregion
}
