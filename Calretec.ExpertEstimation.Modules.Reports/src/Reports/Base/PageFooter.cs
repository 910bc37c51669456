using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    public class PageFooter : XtraReport
    {
        #region Constructor & Event Handlers
        public PageFooter()
        {
            InitializeComponent();
        }

        private void PageFooter_BeforePrint(object sender, CancelEventArgs e)
        {
            // Resize the footer to occupy the entire page width
            var currentTableWidth = tableFooterInfo.WidthF;
            // Example: a page width of 3500 with margins of 100 gives 3300. A cell 1000 wide in
            // the 2770 table then scales to 3300 × 1000 / 2770 ≈ 1191.
            float pageWidthAvailable = PageWidth - Margins.Left - Margins.Right;

            // Build ratios
            float applicationDetailRatio = pageWidthAvailable * (cellApplicationDetail.WidthF / currentTableWidth);
            float printdateRatio = pageWidthAvailable * (cellPrintDate.WidthF / currentTableWidth);
            float pageInfoRatio = pageWidthAvailable * (cellPageInfo.WidthF / currentTableWidth);

            // The ratios are computed before any width is set, because setting the table width
            // changes the cell widths they are based on.
            tableFooterInfo.WidthF = (int)pageWidthAvailable;
            cellApplicationDetail.WidthF = Convert.ToInt32(Math.Round(applicationDetailRatio));
            cellPageInfo.WidthF = pageInfoRatio;
            cellPrintDate.WidthF = printdateRatio;

            // The page-number control matches its cell's width and sits at the cell's origin.
            PagingInformation.WidthF = cellPageInfo.WidthF;
            PagingInformation.Location = new Point(0, 0);

            if (tableFooterInfo.WidthF > pageWidthAvailable)
            {
                tableFooterInfo.WidthF -= (tableFooterInfo.WidthF - pageWidthAvailable);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Units are tenths of a millimetre. The table width of 2770 is 2970 less two 100 margins,
        /// and both rows use the same cell weights, so their columns line up.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DetailBand();
            tableFooterInfo = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableRow1 = new XRTableRow();
            cellApplicationDetail = new XRTableCell();
            cellPageInfo = new XRTableCell();
            PagingInformation = new XRPageInfo();
            cellPrintDate = new XRTableCell();
            bindingSource = new BindingSource(components);
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(tableFooterInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { tableFooterInfo });
            Detail.Dpi = 254F;
            Detail.HeightF = 80F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // tableFooterInfo
            // 
            tableFooterInfo.Borders = BorderSide.None;
            tableFooterInfo.BorderWidth = 1F;
            tableFooterInfo.Dpi = 254F;
            tableFooterInfo.Font = new DevExpress.Drawing.DXFont("Arial", 6F);
            tableFooterInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            tableFooterInfo.Name = "tableFooterInfo";
            tableFooterInfo.Rows.AddRange(new XRTableRow[] { xrTableRow2, xrTableRow1 });
            tableFooterInfo.SizeF = new System.Drawing.SizeF(2770F, 80F);
            tableFooterInfo.StylePriority.UseBorders = false;
            tableFooterInfo.StylePriority.UseBorderWidth = false;
            tableFooterInfo.StylePriority.UseFont = false;
            tableFooterInfo.StylePriority.UseTextAlignment = false;
            tableFooterInfo.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell3, xrTableCell4 });
            xrTableRow2.Dpi = 254F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Text = "Created using Expert Estimation";
            xrTableCell1.Weight = 1.1907297254958538D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Weight = 0.4019340850668923D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "CompanyName") });
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell4.Weight = 1.19072968573372D;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { cellApplicationDetail, cellPageInfo, cellPrintDate });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // cellApplicationDetail
            // 
            cellApplicationDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "PrintDate", "© 1992 - {0:yyyy}, Calretec Pty Ltd") });
            cellApplicationDetail.Dpi = 254F;
            cellApplicationDetail.Name = "cellApplicationDetail";
            cellApplicationDetail.Weight = 1.1907297254958538D;
            // 
            // cellPageInfo
            // 
            cellPageInfo.Controls.AddRange(new XRControl[] { PagingInformation });
            cellPageInfo.Dpi = 254F;
            cellPageInfo.Name = "cellPageInfo";
            cellPageInfo.Weight = 0.4019340850668923D;
            // 
            // PagingInformation
            // 
            PagingInformation.Borders = BorderSide.None;
            PagingInformation.Dpi = 254F;
            PagingInformation.Font = new DevExpress.Drawing.DXFont("Arial", 6F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            PagingInformation.Format = "Page {0} of {1}";
            PagingInformation.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            PagingInformation.Name = "PagingInformation";
            PagingInformation.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            PagingInformation.SizeF = new System.Drawing.SizeF(400F, 40F);
            PagingInformation.StylePriority.UseBorders = false;
            PagingInformation.StylePriority.UseFont = false;
            PagingInformation.StylePriority.UseTextAlignment = false;
            PagingInformation.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // cellPrintDate
            // 
            cellPrintDate.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "PrintDate", "{0:\"Printed:\" MMM dd, yyyy HH:mm:ss}") });
            cellPrintDate.Dpi = 254F;
            cellPrintDate.Name = "cellPrintDate";
            cellPrintDate.StylePriority.UseTextAlignment = false;
            cellPrintDate.TextAlignment = TextAlignment.MiddleRight;
            cellPrintDate.Weight = 1.19072968573372D;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(ReportInfoModel);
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
            // PageFooter
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            DataSource = bindingSource;
            Dpi = 254F;
            Landscape = true;
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 20F;
            SnappingMode = SnappingMode.SnapToGrid;
            Version = "14.1";
            BeforePrint += new BeforePrintEventHandler(PageFooter_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(tableFooterInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion

        private IContainer components;
        private BindingSource bindingSource;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRPageInfo PagingInformation;
        private XRTable tableFooterInfo;
        private XRTableRow xrTableRow1;
        private XRTableCell cellApplicationDetail;
        private XRTableCell cellPageInfo;
        private XRTableCell cellPrintDate;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
    }
}
