/*
 * Builds a supplier-level report section with a shaded header row and a nested per-resource
 * subreport. The constructor adds one header cell per user-defined column, unit total, unit rate
 * and carbon factor, widening PageWidth by each new cell's width. While printing, the
 * SupplierResources band reads the current Resources row. It hides itself when that row has no
 * resources; otherwise it gives the row to a fresh ProjectResourceLineSubreport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Resource
{
    public class ProjectResourceSupplierSubreport : SubReportBase
    {
        /// <summary>
        /// Kept so the print-time handler can build each nested line subreport from the same model
        /// and column choices.
        /// </summary>
        private readonly ProjectResourcesReportModel _reportModel;

        public ProjectResourceSupplierSubreport(ProjectResourcesReportModel reportModel) : base(reportModel)
        {
            InitializeComponent();

            _reportModel = reportModel;

            // Each loop widens the page and then inserts one header cell, so the header table and
            // PageWidth grow together.
            foreach (var udf in reportModel.UserDefinedColumns)
            {
                AddUserDefinedColumn(udf);
            }
        
            foreach (var units in reportModel.DisplayedUnitTotalColumns)
            {
                AddUnitsTotalColumn(units);
            }

            foreach (var unitRate in reportModel.DisplayedUnitRateColumns)
            {
                AddUnitsRateColumn(unitRate);
            }

            foreach (var carbonFactor in reportModel.DisplayedCarbonFactors)
            {
                AddCarbonFactorColumn(carbonFactor.Id, carbonFactor.Name);
            }
        }
        
        private void AddCarbonFactorColumn(Guid carbonFactorId, string carbonFactorName)
        {
            // At Dpi 254 a unit is 0.1 mm, so a carbon factor column is 25 mm wide, and the page
            // grows by exactly that amount.
            var columnWidth = 250;
            AdjustPageWidth(columnWidth);
            AddHeaderCell(carbonFactorName, TextAlignment.MiddleRight, columnWidth);
        }
        
        public void AddUserDefinedColumn(string columnName)
        {
            // With no width given, the page grows by the width of the table's end cell, which is
            // read before the new cell goes in.
            AdjustPageWidth();

            AddHeaderCell(columnName, TextAlignment.MiddleLeft);
        }
    
        private void AddUnitsTotalColumn(string columnName)
        {
            AdjustPageWidth();
            
            AddHeaderCell(columnName + " Total", TextAlignment.MiddleRight);
        }
        
        private void AddUnitsRateColumn(string columnName)
        {
            AdjustPageWidth();
            
            AddHeaderCell(columnName + " Rate", TextAlignment.MiddleRight);
        }
        
        private void AddHeaderCell(string columnName, TextAlignment textAlignment, int? columnWidth = null)
        {
            // A null columnWidth is passed through to the extension, which then picks the width
            // itself.
            var cell = xrTable2.InsertTableCellToPenultimatePosition(textAlignment, 0, columnWidth);

            cell.Text = columnName;
        }

        private void AdjustPageWidth(int? customWidth = null)
        {
            // Zero is the offset from the end, so the fallback is the current last cell's width.
            var lastCellWidth = customWidth ?? xrTable2.GetTableCellFromEnd(0).Width;

            // The checked sum throws OverflowException instead of wrapping to a negative page
            // width.
            PageWidth = checked(PageWidth + lastCellWidth);
        }

        private void SupplierResourcesBeforePrint(object sender, CancelEventArgs e)
        {
            // Any row that is not a ResourcesReportModel, including null, leaves the band
            // untouched.
            if (!(ResourcesReport.GetCurrentRow() is ResourcesReportModel resourcesModel))
            {
                return;
            }

            // Null or empty Resources hides the band, so no nested subreport prints for that row.
            SupplierResources.Visible = resourcesModel.Resources != null
                                          && resourcesModel.Resources.Any();

            if (!SupplierResources.Visible)
            {
                return;
            }

            // A new subreport per row, bound to a one-element array, so the nested report iterates
            // only this row.
            subResources.ReportSource = new ProjectResourceLineSubreport(_reportModel)
                {
                    DataSource = new[] { resourcesModel }
                };
        }

        /// <summary>
        /// Forwards to the base formatting; InitializeComponent attaches it to the BeforePrint of
        /// the cell bound to TotalUseInProject.
        /// </summary>
        protected override void FormatCellQuantity(object sender, CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        protected override void FormatCellTotal(object sender, CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellPercentage(object sender, CancelEventArgs e)
        {
            base.FormatCellPercentage(sender, e);
        }

        protected override void FormatCellRate(object sender, CancelEventArgs e)
        {
            base.FormatCellRate(sender, e);
        }

        #region Report Designer

        private IContainer components;
        private ReportHeaderBand ReportHeader;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DetailReportBand ResourcesReport;
        private DetailBand BlankDetail;
        private DetailReportBand SupplierResources;
        private DetailBand Detail1;
        private XRSubreport subResources;
        /// <summary>
        /// Header table that the column-adding methods extend; its designed width is 2770 units.
        /// </summary>
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ReportHeader holds xrTable2, bound to Supplier and the resource totals. ResourcesReport
        /// iterates Resources through a zero-height BlankDetail and the SupplierResources band.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ReportHeader = new ReportHeaderBand();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell7 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ResourcesReport = new DetailReportBand();
            this.BlankDetail = new DetailBand();
            this.SupplierResources = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.subResources = new XRSubreport();
            ((ISupportInitialize)(this.xrTable2)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.HeightF = 0F;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrTable2});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 40F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrTable2
            // 
            this.xrTable2.BackColor = Color.LightSteelBlue;
            this.xrTable2.Dpi = 254F;
            this.xrTable2.Font = new DXFont("Arial", 8.25F, DXFontStyle.Bold);
            this.xrTable2.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(11, 10, 0, 0, 254F);
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new SizeF(2770F, 40F);
            this.xrTable2.StylePriority.UseBackColor = false;
            this.xrTable2.StylePriority.UseFont = false;
            this.xrTable2.StylePriority.UsePadding = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9,
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell12,
            this.xrTableCell13,
            this.xrTableCell14,
            this.xrTableCell15,
            this.xrTableCell16});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "Subcontractor/Supplier:";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleLeft;
            this.xrTableCell7.Weight = 0.3898917077680787D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Supplier]")});
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleLeft;
            this.xrTableCell8.Weight = 0.6281588557825191D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Dpi = 254F;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleLeft;
            this.xrTableCell9.Weight = 0.46570398213630976D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Dpi = 254F;
            this.xrTableCell10.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Resources.Totals.TotalUseInProject]")});
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell10.Weight = 0.2382671425058523D;
            this.xrTableCell10.BeforePrint += new BeforePrintEventHandler(this.FormatCellQuantity);
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Dpi = 254F;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.TextAlignment = TextAlignment.MiddleLeft;
            this.xrTableCell11.Weight = 0.10830324772032596D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Dpi = 254F;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell12.Weight = 0.2382671383744112D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Dpi = 254F;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell13.Weight = 0.2815884421448414D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Dpi = 254F;
            this.xrTableCell14.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Resources.Totals.TotalValueInProject]")});
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell14.Weight = 0.2815884421448414D;
            this.xrTableCell14.BeforePrint += new BeforePrintEventHandler(this.FormatCellTotal);
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.Dpi = 254F;
            this.xrTableCell15.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Resources.Totals.TotalProjectPercentage]")});
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.TextAlignment = TextAlignment.MiddleRight;
            this.xrTableCell15.Weight = 0.18411552071140988D;
            this.xrTableCell15.BeforePrint += new BeforePrintEventHandler(this.FormatCellPercentage);
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.TextAlignment = TextAlignment.MiddleLeft;
            this.xrTableCell16.Weight = 0.18411552071140988D;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ResourceSupplierReportModel);
            // 
            // ResourcesReport
            // 
            this.ResourcesReport.Bands.AddRange(new Band[] {
            this.BlankDetail,
            this.SupplierResources});
            this.ResourcesReport.DataMember = "Resources";
            this.ResourcesReport.DataSource = this.bindingSource1;
            this.ResourcesReport.Dpi = 254F;
            this.ResourcesReport.Level = 0;
            this.ResourcesReport.Name = "ResourcesReport";
            // 
            // BlankDetail
            // 
            this.BlankDetail.Dpi = 254F;
            this.BlankDetail.HeightF = 0F;
            this.BlankDetail.Name = "BlankDetail";
            // 
            // SupplierResources
            // 
            this.SupplierResources.Bands.AddRange(new Band[] {
            this.Detail1});
            this.SupplierResources.Dpi = 254F;
            this.SupplierResources.Level = 0;
            this.SupplierResources.Name = "SupplierResources";
            this.SupplierResources.BeforePrint += new BeforePrintEventHandler(this.SupplierResourcesBeforePrint);
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.subResources});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 40F;
            this.Detail1.Name = "Detail1";
            // 
            // subResources
            // 
            this.subResources.Dpi = 254F;
            this.subResources.LocationFloat = new PointFloat(0F, 0F);
            this.subResources.Name = "subResources";
            this.subResources.SizeF = new SizeF(2770F, 40F);
            // 
            // ProjectResourceSupplierSubreport
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.ReportHeader,
            this.ResourcesReport,
            this.PageHeader});
            this.DataSource = this.bindingSource1;
            this.PaperKind = DXPaperKind.Custom;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            this.Version = "23.2";
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.ResourcesReport, 0);
            this.Controls.SetChildIndex(this.ReportHeader, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((ISupportInitialize)(this.xrTable2)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
