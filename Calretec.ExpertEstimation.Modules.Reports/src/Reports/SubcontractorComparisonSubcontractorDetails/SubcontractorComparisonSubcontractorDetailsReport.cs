/*
 * Builds a DevExpress report from the model's Comparisons list. Each comparison prints a header
 * with its name and description, then one detail band per entry in its Subcontractors list. For
 * each subcontractor row, two BeforePrint handlers build fresh subreports. The first is bound to a
 * one-element array holding that subcontractor. The second holds cost estimate data and is
 * cancelled when the subcontractor has neither independent cost estimate items nor items carrying
 * cost estimate items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsReport : ExpertEstimationReport
{
    private System.ComponentModel.IContainer components;
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource reportDataSource;
    private XRTable headerTable;
    private XRTableRow headerTableRowName;
    private XRTableCell cellSubcontractComparisonName;
    private XRTableRow headerTableRowDescription;
    private XRTableCell cellSubcontractComparisonDescription;
    private DetailReportBand SubcontractorsDetailReport;
    private DetailBand SubContractorsDetailBand;
    private XRSubreport subContractorSubreport;
    private XRSubreport costEstimateSubreport;
    private XRPageBreak xrPageBreak1;

    public SubcontractorComparisonSubcontractorDetailsReport(SubcontractorComparisonSubcontractorDetailsReportModel reportModel) : base(reportModel)
    {
        InitializeComponent();

        // Replaces the design-time model type set in InitializeComponent with the live model, so
        // it must run after InitializeComponent or it would be overwritten.
        reportDataSource.DataSource = reportModel;

        ResizeToA4();
    }

    protected override void FormatCellRate(object sender, CancelEventArgs e)
    {
        base.FormatCellRate(sender, e);
    }

    protected override void FormatCellTotal(object sender, CancelEventArgs e)
    {
        base.FormatCellTotal(sender, e);
    }

    protected override void FormatCellQuantity(object sender, CancelEventArgs e)
    {
        base.FormatCellQuantity(sender, e);
    }

    protected override void FormatCellPercentage(object sender, CancelEventArgs e)
    {
        base.FormatCellPercentage(sender, e);
    }

    private void SubContractorSubreportBeforePrint(object sender, CancelEventArgs e)
    {
        // Returns without cancelling when the current row is not a subcontractor model, leaving
        // the subreport's existing ReportSource unchanged.
        if (SubcontractorsDetailReport.GetCurrentRow() is not SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel subcontractor) return;

        // Wrapping the row in a one-element array gives the subreport a list source containing
        // exactly this subcontractor.
        SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel[] dataSource =
        {
            subcontractor
        };

        var subreport = new SubcontractorSubReport(ReportInformation){DataSource = dataSource};
        subContractorSubreport.ReportSource = subreport;
    }

    private void CostEstimateSubreportBeforePrint(object sender, CancelEventArgs e)
    {
        if (SubcontractorsDetailReport.GetCurrentRow() is not SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel subcontractor)
        {
            // Unlike the subcontractor subreport, this one is suppressed entirely when no
            // subcontractor row is current.
            e.Cancel = true;
            return;
        }

        // For example, no independent items plus three items whose cost estimate lists are all
        // null or empty cancels the subreport. All also returns true for an empty Items list, so
        // that case cancels too.
        if (subcontractor.IndependentCostEstimateItems.IsNullOrEmpty() &&
            subcontractor.Items.All(subContractor => subContractor.CostEstimateItems.IsNullOrEmpty()))
        {
            e.Cancel = true;
            return;
        }

        var subreport = new CostEstimateSubReport(subcontractor, ReportInformation);
        costEstimateSubreport.ReportSource = subreport;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        this.reportDataSource = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
        this.headerTable = new DevExpress.XtraReports.UI.XRTable();
        this.headerTableRowName = new DevExpress.XtraReports.UI.XRTableRow();
        this.cellSubcontractComparisonName = new DevExpress.XtraReports.UI.XRTableCell();
        this.headerTableRowDescription = new DevExpress.XtraReports.UI.XRTableRow();
        this.cellSubcontractComparisonDescription = new DevExpress.XtraReports.UI.XRTableCell();
        this.SubcontractorsDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
        this.SubContractorsDetailBand = new DevExpress.XtraReports.UI.DetailBand();
        this.xrPageBreak1 = new DevExpress.XtraReports.UI.XRPageBreak();
        this.costEstimateSubreport = new DevExpress.XtraReports.UI.XRSubreport();
        this.subContractorSubreport = new DevExpress.XtraReports.UI.XRSubreport();
        ((System.ComponentModel.ISupportInitialize)(this.reportDataSource)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.headerTable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        // 
        // Detail
        // 
        this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.headerTable});
        this.Detail.HeightF = 80F;
        this.Detail.KeepTogether = true;
        this.Detail.KeepTogetherWithDetailReports = true;
        this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.None;
        // 
        // reportDataSource
        // 
        this.reportDataSource.DataMember = "Comparisons";
        this.reportDataSource.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails.SubcontractorComparisonSubcontractorDetailsReportModel);
        this.reportDataSource.Name = "reportDataSource";
        // 
        // headerTable
        // 
        this.headerTable.Dpi = 254.0F;
        this.headerTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.headerTable.Name = "headerTable";
        this.headerTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.headerTableRowName,
            this.headerTableRowDescription});
        this.headerTable.SizeF = new System.Drawing.SizeF(4800F, 80F);
        // 
        // headerTableRowName
        // 
        this.headerTableRowName.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellSubcontractComparisonName});
        this.headerTableRowName.Dpi = 254.0F;
        this.headerTableRowName.Name = "headerTableRowName";
        this.headerTableRowName.Weight = 1D;
        // 
        // cellSubcontractComparisonName
        // 
        this.cellSubcontractComparisonName.Dpi = 254.0F;
        this.cellSubcontractComparisonName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]")});
        this.cellSubcontractComparisonName.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F, DevExpress.Drawing.DXFontStyle.Bold);
        this.cellSubcontractComparisonName.Name = "cellSubcontractComparisonName";
        this.cellSubcontractComparisonName.StylePriority.UseFont = false;
        this.cellSubcontractComparisonName.Text = "SubcontractComparisonName";
        this.cellSubcontractComparisonName.Weight = 3.4657038183900553D;
        // 
        // headerTableRowDescription
        // 
        this.headerTableRowDescription.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellSubcontractComparisonDescription});
        this.headerTableRowDescription.Dpi = 254.0F;
        this.headerTableRowDescription.Name = "headerTableRowDescription";
        this.headerTableRowDescription.Weight = 1D;
        // 
        // cellSubcontractComparisonDescription
        // 
        this.cellSubcontractComparisonDescription.Dpi = 254.0F;
        this.cellSubcontractComparisonDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Description]")});
        this.cellSubcontractComparisonDescription.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
        this.cellSubcontractComparisonDescription.Multiline = true;
        this.cellSubcontractComparisonDescription.Name = "cellSubcontractComparisonDescription";
        this.cellSubcontractComparisonDescription.StylePriority.UseFont = false;
        this.cellSubcontractComparisonDescription.Text = "SubcontractComparisonDescription";
        this.cellSubcontractComparisonDescription.Weight = 3.4657038183900553D;
        // 
        // SubcontractorsDetailReport
        // 
        this.SubcontractorsDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.SubContractorsDetailBand});
        this.SubcontractorsDetailReport.DataMember = "Subcontractors";
        this.SubcontractorsDetailReport.DataSource = this.reportDataSource;
        this.SubcontractorsDetailReport.Dpi = 254.0F;
        this.SubcontractorsDetailReport.Level = 0;
        this.SubcontractorsDetailReport.Name = "SubcontractorsDetailReport";
        // 
        // SubContractorsDetailBand
        // 
        this.SubContractorsDetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageBreak1,
            this.costEstimateSubreport,
            this.subContractorSubreport});
        this.SubContractorsDetailBand.Dpi = 254.0F;
        this.SubContractorsDetailBand.HeightF = 165.08F;
        this.SubContractorsDetailBand.HierarchyPrintOptions.Indent = 50.8F;
        this.SubContractorsDetailBand.Name = "SubContractorsDetailBand";
        // 
        // xrPageBreak1
        // 
        this.xrPageBreak1.Dpi = 254.0F;
        this.xrPageBreak1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 160F);
        this.xrPageBreak1.Name = "xrPageBreak1";
        // 
        // costEstimateSubreport
        // 
        this.costEstimateSubreport.Dpi = 254.0F;
        this.costEstimateSubreport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 79.99995F);
        this.costEstimateSubreport.Name = "costEstimateSubreport";
        this.costEstimateSubreport.SizeF = new System.Drawing.SizeF(4800F, 80.00003F);
        this.costEstimateSubreport.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.CostEstimateSubreportBeforePrint);
        // 
        // subContractorSubreport
        // 
        this.subContractorSubreport.Dpi = 254.0F;
        this.subContractorSubreport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.subContractorSubreport.Name = "subContractorSubreport";
        this.subContractorSubreport.SizeF = new System.Drawing.SizeF(4800F, 79.99996F);
        this.subContractorSubreport.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.SubContractorSubreportBeforePrint);
        // 
        // SubcontractorComparisonSubcontractorDetailsReport
        // 
        this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter,
            this.SubcontractorsDetailReport});
        this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.reportDataSource});
        this.DataSource = this.reportDataSource;
        this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        this.Margins = new DevExpress.Drawing.DXMargins(101F, 82F, 100F, 100F);
        this.PageWidth = 5000;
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
        this.Controls.SetChildIndex(this.SubcontractorsDetailReport, 0);
        this.Controls.SetChildIndex(this.PageFooter, 0);
        this.Controls.SetChildIndex(this.PageHeader, 0);
        this.Controls.SetChildIndex(this.Detail, 0);
        ((System.ComponentModel.ISupportInitialize)(this.reportDataSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.headerTable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
}
