/*
 * Lays out a report that prints one block per quotation comparison in the given model, showing its
 * name and description. Below each block, a nested band holds a subreport listing that
 * comparison's quotes. The subreport is built anew for each comparison just before its band
 * prints, and the band is hidden when the comparison has no quotes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonQuoterDetails
{
    public class QuotationComparisonQuoterDetailsReport : ExpertEstimationReport
    {
        private QuotationComparisonsQuoteDetailsReportModel _reportModel;
        private IContainer components;
        private ObjectDataSource objectDataSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell2;
        private XRSubreport subReportQuotationComparisonDetails;
        private DetailReportBand QuotersDetailReport;
        private DetailBand Detail2;
        public QuotationComparisonQuoterDetailsReport(QuotationComparisonsQuoteDetailsReportModel reportModel) : base(reportModel)
        {
            InitializeComponent();
            // Runs after InitializeComponent so this one-item array replaces the designer's
            // objectDataSource1, and DetailReport reads its "QuotationComparisons" member from
            // this model.
            DataSource = new[] { reportModel };

            _reportModel = reportModel;
        }
        
        /// <summary>
        /// Handles the nested band's BeforePrint; a current row that is not a
        /// QuotationComparisonReportModel leaves the band unchanged.
        /// </summary>
        private void BuildSubReport(object sender, CancelEventArgs e)
        {
            var currentRow = DetailReport.GetCurrentRow() as QuotationComparisonReportModel;

            if (currentRow == null)
            {
                return;
            }

            // Null or empty Quotes hides the band, so no empty subreport prints.
            QuotersDetailReport.Visible = currentRow.Quotes != null && currentRow.Quotes.Any();

            if (QuotersDetailReport.Visible)
            {
                // A new subreport is made for each comparison, given the whole model but bound
                // only to that comparison's quotes.
                subReportQuotationComparisonDetails.ReportSource = new QuotationComparisonQuoterDetailsSubReport(_reportModel)
                {
                    DataSource = currentRow.Quotes
                };
            }
        }
        private void QuotationComparisonQuoterDetailsReport_AfterPrint(object sender, EventArgs e)
        {
            ResizeToA4();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sizes use Dpi 254, so 4000 is 400 mm of page width.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container(); objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            QuotersDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            subReportQuotationComparisonDetails = new DevExpress.XtraReports.UI.XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails.QuotationComparisonsQuoteDetailsReportModel);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail1,
            QuotersDetailReport});
            DetailReport.DataMember = "QuotationComparisons";
            DetailReport.DataSource = objectDataSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable1});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 120F;
            Detail1.Name = "Detail1";
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 254F;
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow1,
            xrTableRow2});
            xrTable1.SizeF = new System.Drawing.SizeF(3800F, 80F);
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTableCell1});
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuotationComparisons.ComparisonName")});
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Document, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((System.Byte)(0)))});
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.Weight = 4.1155232843381898D;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTableCell2});
            xrTableRow2.Dpi = 254F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuotationComparisons.Description")});
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Multiline = true;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Weight = 4.1155232843381898D;
            // 
            // QuotersDetailReport
            // 
            QuotersDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail2});
            QuotersDetailReport.Dpi = 254F;
            QuotersDetailReport.Level = 0;
            QuotersDetailReport.Name = "QuotersDetailReport";
            QuotersDetailReport.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(BuildSubReport);
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            subReportQuotationComparisonDetails});
            Detail2.Dpi = 254F;
            Detail2.HeightF = 40F;
            Detail2.Name = "Detail2";
            // 
            // subReportQuotationComparisonDetails
            // 
            subReportQuotationComparisonDetails.Dpi = 254F;
            subReportQuotationComparisonDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subReportQuotationComparisonDetails.Name = "subReportQuotationComparisonDetails";
            subReportQuotationComparisonDetails.SizeF = new System.Drawing.SizeF(3800F, 40F);
            // 
            // QuotationComparisonQuoterDetailsReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            PageHeader,
            PageFooter,
            DetailReport
            });
            
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            objectDataSource1});
            DataSource = objectDataSource1;
            PageWidth = 4000;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            GroupHeader,
            HeaderRow,
            ColumnHeaders,
            RowData,
            RowData_OddRow,
            RowData_Totals,
            CellData_Number});
            Version = "17.1";
            this.AfterPrint += QuotationComparisonQuoterDetailsReport_AfterPrint;
            this.Controls.SetChildIndex(DetailReport, 0);
            this.Controls.SetChildIndex(PageFooter, 0);
            this.Controls.SetChildIndex(PageHeader, 0);
            this.Controls.SetChildIndex(Detail, 0);

            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
