/*
 * Lays out a landscape report with header and footer subreports, both bound to one ReportInfoModel
 * record, and keeps the width of each subreport equal to the host page width. The constructor
 * resolves the project name, names the report from it, binds the subreports, adds a watermark when
 * the project has errors, and sizes the subreports. Derived reports put their layout changes
 * through AddDynamicContent, which resizes the subreports again only if PageWidth changed.
 * ResizeToA4 does its work once per instance. Each Clear method hides a band and saves its height
 * for the matching Restore method, so a Restore should follow a Clear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Properties;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    public class ExpertEstimationReport : ReportsBase, IModifyReportLayout
    {
        /// <summary>
        /// Set by the first ResizeToA4 call, so later calls return before doing anything.
        /// </summary>
        private bool _hasPreviouslyLoaded;
        /// <summary>
        /// Saved by ClearHeading and ClearFooter for the Restore methods. It stays zero until a
        /// Clear method has run.
        /// </summary>
        private int _headerHeight;
        private int _footerHeight;

        /// <summary>
        /// Builds only the designer layout. Binding, naming, the watermark and resizing are
        /// skipped.
        /// </summary>
        private ExpertEstimationReport() : base(null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads ReportInformation from the model, so a null model throws before the other
        /// constructor runs.
        /// </summary>
        protected ExpertEstimationReport(IExpertEstimationReportModel treeReportModel) : 
            this(treeReportModel.ReportInformation)
        {
        }

        protected ExpertEstimationReport(ReportInfoModel reportInformation) : base(reportInformation)
        {
            InitializeComponent();
            // Must run after InitializeComponent because it uses the subreports created there. It
            // uses the base ReportInformation property rather than the argument.
            SetBaseLayoutProperties(ReportInformation);
        }

        private void SetBaseLayoutProperties(ReportInfoModel infoModel)
        {
            // Changes the shared model. A non-blank ProjectNameForReporting overwrites
            // ProjectName, which then feeds the report name and the bound header and footer. A
            // value of "  " keeps the old ProjectName.
            infoModel.ProjectName = !string.IsNullOrWhiteSpace(infoModel.ProjectNameForReporting)
                                        ? infoModel.ProjectNameForReporting
                                        : infoModel.ProjectName;

            SetReportName(infoModel.ReportName, infoModel.ProjectName);

            // Add the binding for the header and footer subreports
            subReportPageHeader.ReportSource.DataSource = new[] { infoModel };
            subReportPageFooter.ReportSource.DataSource = new[] { infoModel };

            if (infoModel.HasProjectErrors)
            {
                Watermark.CopyFrom(ReportWatermark.Create(Resources.HasProjectMessage, 24));
            }

            // Resizing follows the binding, so the header lays out with the final model and image.
            ResizeHeader(infoModel.HeaderImage, PageWidth);
            ResizeFooter(PageWidth);
        }

        protected void AddDynamicContent(Action reportSpecificChanges)
        {
            // Example: content added by a derived report widens the page from 2970 to 3500, so
            // both subreports are resized to 3500. If the width is unchanged, nothing is resized.
            int previousPageWidth = PageWidth;

            reportSpecificChanges.Invoke();

            int newPageWidth = PageWidth;

            // If the page width changed (which it will if any columns or extra content has been added),
            // resize everything that needs it.
            if (previousPageWidth == newPageWidth)
                return;

            ResizeHeader(ReportInformation.HeaderImage, PageWidth);
            ResizeFooter(PageWidth);
        }

        private void SetReportName(string reportName, string projectName)
        {
            // "Costs" and "Tower" become "Costs - Tower", then pass through CleanForFileName with
            // '_'.
            Name = (reportName + " - " + projectName).CleanForFileName('_');
        }

        private void ResizeHeader(byte[] headerImage, int width)
        {
            // If the source is not a ReportHeader, the method does nothing.
            var header = subReportPageHeader.ReportSource as ReportHeader;

            if (header == null)
                return;

            // The header is always set to portrait, while the footer copies the host orientation.
            header.Landscape = false;
            header.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            // The margins are read before the width change and written back after it, so the
            // subreport keeps its margins when the custom width is set.
            var margins = header.Margins;
            header.PageWidth = width;
            header.Margins = margins;

            // Lets the header lay out its controls for the new width, using the given image bytes.
            header.LayoutHeaderAndControls(headerImage);
        }

        private void ResizeFooter(int width)
        {
            var footer = subReportPageFooter.ReportSource as PageFooter;

            if (footer == null)
                return;

            // The footer follows the host's Landscape value.
            footer.Landscape = Landscape;
            footer.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            var margins = footer.Margins;
            footer.PageWidth = width;
            footer.Margins = margins;
        }

        protected void ResizeToA4()
        {
            if (_hasPreviouslyLoaded)
                return;

            _hasPreviouslyLoaded = true;

            // The subreports are resized at the current width before the paper changes to A4.
            ResizeHeader(ReportInformation.HeaderImage, PageWidth);
            ResizeFooter(PageWidth);
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            PrintingSystem.PageSettings.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            // Scales the printed document so that its content fits one page wide.
            PrintingSystem.Document.AutoFitToPagesWidth = 1;
        }

        protected void ResizeToA4Only()
        {
            // Unlike ResizeToA4, this has no once-only guard, does not resize the subreports and
            // leaves PrintingSystem.PageSettings alone.
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            PrintingSystem.Document.AutoFitToPagesWidth = 1;
        }

        public void ClearHeading()
        {
            subReportPageHeader.Visible = false;
            // The height is saved before it is zeroed. A second Clear would save 0, and a later
            // Restore would then keep the band at height 0.
            _headerHeight = subReportPageHeader.Height;
            subReportPageHeader.Height = 0;
        }

        public void ClearFooter()
        {
            subReportPageFooter.Visible = false;
            _footerHeight = subReportPageFooter.Height;
            subReportPageFooter.Height = 0;
        }

        public void RestoreHeading()
        {
            subReportPageHeader.Visible = true;
            subReportPageHeader.Height = _headerHeight;
        }

        public void RestoreFooter()
        {
            subReportPageFooter.Visible = true;
            subReportPageFooter.Height = _footerHeight;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// All sizes are at 254 dpi, which is tenths of a millimetre. The page is 2970 by 2100, A4
        /// landscape, with 10 mm margins, and the style sheet takes its styles from the base class.
        /// </summary>
        private void InitializeComponent()
        {
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            PageHeader = new PageHeaderBand();
            subReportPageHeader = new XRSubreport();
            PageFooter = new PageFooterBand();
            subReportPageFooter = new XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 100F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 100F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { subReportPageHeader });
            PageHeader.Dpi = 254F;
            PageHeader.HeightF = 40F;
            PageHeader.Name = "PageHeader";
            // 
            // subReportPageHeader
            // 
            subReportPageHeader.Dpi = 254F;
            subReportPageHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subReportPageHeader.Name = "subReportPageHeader";
            subReportPageHeader.ReportSource = new ReportHeader();
            subReportPageHeader.SizeF = new System.Drawing.SizeF(500F, 40F);
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { subReportPageFooter });
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 40F;
            PageFooter.Name = "PageFooter";
            // 
            // subReportPageFooter
            // 
            subReportPageFooter.Dpi = 254F;
            subReportPageFooter.LocationFloat = new DevExpress.Utils.PointFloat(0.541674F, 0F);
            subReportPageFooter.Name = "subReportPageFooter";
            subReportPageFooter.ReportSource = new PageFooter();
            subReportPageFooter.SizeF = new System.Drawing.SizeF(500F, 40F);
            // 
            // ExpertEstimationReport
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, PageHeader, PageFooter });
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(100F, 100F, 100F, 100F);
            PageHeight = 2100;
            PageWidth = 2970;
            SnapGridSize = 20F;
            SnappingMode = SnappingMode.SnapToGrid;
            StyleSheet.AddRange(new XRControlStyle[] { GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals, CellData_Number });
            TextAlignment = TextAlignment.MiddleLeft;
            Version = "16.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// Detail, PageHeader and PageFooter are protected so that derived reports can add controls
        /// to them.
        /// </summary>
        protected DetailBand Detail;
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        protected PageHeaderBand PageHeader;
        private XRSubreport subReportPageHeader;
        protected PageFooterBand PageFooter;
        private XRSubreport subReportPageFooter;
    }
}
