/*
 * Landscape A4 base for sub-reports that adds a detail band, a page header and 10 mm margins to
 * the styles and format strings of ReportsBase. Derived reports pass in either a ReportInfoModel
 * or a model whose ReportInformation is handed down.
 */
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    public class SubReportBase : ReportsBase
    {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.ComponentModel.IContainer components = null;
        protected PageHeaderBand PageHeader;
        protected DetailBand Detail;        
        
        /// <summary>
        /// Passing null makes ReportsBase fall back to a default ReportInfoModel.
        /// </summary>
        private SubReportBase() : base(null) {
            InitializeComponent();
        }

        protected SubReportBase(ReportInfoModel reportModel) : base(reportModel) {
            InitializeComponent();
        }

        /// <summary>
        /// reportModel itself must not be null, since its ReportInformation is read here, but a
        /// null ReportInformation gets the default.
        /// </summary>
        protected SubReportBase(IExpertEstimationReportModel reportModel) : this(reportModel.ReportInformation) { }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region  Designer generated code 

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();

            Detail.Dpi = 254F;
            Detail.HeightF = 254F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;            
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 100F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 100F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            PageHeader.Dpi = 254F;
            PageHeader.HeightF = 60F;
            PageHeader.Name = "PageHeader";
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            PageHeader});
            Dpi = 254F;
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(100F, 100F, 100F, 100F);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            Version = "16.1";
            ((System.ComponentModel.ISupportInitialize)this).EndInit();

        }
        #endregion
    }
}
