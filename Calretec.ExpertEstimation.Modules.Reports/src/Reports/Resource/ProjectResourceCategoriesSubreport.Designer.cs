using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Resource
{
    public class ProjectResourceCategoriesSubreport : SubReportBase
    {
        private readonly ProjectResourcesReportModel _reportModel;
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;

        private DevExpress.XtraReports.UI.DetailReportBand ResourcesReport;
        private DevExpress.XtraReports.UI.DetailBand BlankDetail;
        private DevExpress.XtraReports.UI.XRSubreport subResources;
        private System.Windows.Forms.BindingSource bindingSource2;
        private DevExpress.XtraReports.UI.DetailReportBand CategoryResources;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;

        public ProjectResourceCategoriesSubreport(ProjectResourcesReportModel reportModel) : base(reportModel)
        {
            _reportModel = reportModel;
            InitializeComponent();

            foreach (string columnName in reportModel.UserDefinedColumns)
            {
                AddUserDefinedColumn(columnName);
            }

            foreach (string columnName in reportModel.DisplayedUnitTotalColumns)
            {
                AddUnitsTotalColumn(columnName);
            }

            foreach (string columnName in reportModel.DisplayedUnitRateColumns)
            {
                AddUnitsRateColumn(columnName);
            }

            foreach (ItemSelectionModel carbonFactor in reportModel.DisplayedCarbonFactors)
            {
                AddCarbonFactorColumn(carbonFactor.Id, carbonFactor.Name);
            }
        }

        public void AddCarbonFactorColumn(System.Guid carbonFactorId, string columnName)
        {
            AdjustPageWidth(250);
            DevExpress.XtraReports.UI.XRControl control = xrTable1.InsertTableCellToPenultimatePosition(TextAlignment.MiddleRight, 0, 250);
            control.Name = columnName;

            control.BeforePrint += DataCellOnBeforePrint(
                reportModel => reportModel.GetCarbonFactorUsage(carbonFactorId),
                CategoryResources);
        }

        private void AddUserDefinedColumn(string columnName)
        {
            AdjustPageWidth();
            DevExpress.XtraReports.UI.XRControl control = xrTable1.InsertTableCellToPenultimatePosition(TextAlignment.MiddleLeft);
            control.Name = columnName;

            control.BeforePrint += DataCellOnBeforePrint(
                model => model.GetUserColumnValue(columnName),
                CategoryResources);
        }

        private void AddUnitsTotalColumn(string columnName)
        {
            AdjustPageWidth();
            DevExpress.XtraReports.UI.XRControl control = xrTable1.InsertTableCellToPenultimatePosition(TextAlignment.MiddleRight);
            control.Name = columnName;

            control.BeforePrint += DataCellOnBeforePrint(
                model => model.GetUnitTotalValue(columnName),
                CategoryResources);

            control.BeforePrint += FormatCellTotal;
        }

        private void AddUnitsRateColumn(string columnName)
        {
            AdjustPageWidth();
            DevExpress.XtraReports.UI.XRControl control = xrTable1.InsertTableCellToPenultimatePosition(TextAlignment.MiddleRight);
            control.Name = columnName;

            control.BeforePrint += DataCellOnBeforePrint(
                model => model.GetUnitRateValue(columnName),
                CategoryResources);

            control.BeforePrint += FormatCellRate;
        }

        private void AdjustPageWidth(int? customWidth = null)
        {
            int valueToAdd = customWidth ?? xrTable1.GetTableCellFromEnd(0).Width;
            PageWidth += valueToAdd;
        }

        private DevExpress.XtraReports.UI.BeforePrintEventHandler DataCellOnBeforePrint(
            System.Func<ResourceReportModel, string> propertyValue,
            DevExpress.XtraReports.UI.DetailReportBand reportBand)
        {
            return (sender, args) =>
            {
                var reportModel =
                    reportBand.GetCurrentRow() as ResourceReportModel;
                if (reportModel == null)
                    return;

                var cell = sender as DevExpress.XtraReports.UI.XRTableCell;
                if (cell == null)
                    return;

                cell.Text =
                    propertyValue(reportModel)
                        .ToString(CultureInfo.InvariantCulture);
            };
        }

        private void CategoryResourcesBeforePrint(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            var categoryResourcesForId =
                ResourcesReport.GetCurrentRow()
                    as ResourcesReportModel;
            if (categoryResourcesForId == null)
            {
                return;
            }

            CategoryResources.Visible =
                categoryResourcesForId.Resources != null &&
                categoryResourcesForId.Resources.Any();

            if (!CategoryResources.Visible)
            {
                return;
            }

            subResources.ReportSource = new ProjectResourceLineSubreport(_reportModel)
            {
                DataSource = new[] {
                    categoryResourcesForId
                }
            };
        }

        protected override void FormatCellQuantity(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        protected override void FormatCellTotal(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellPercentage(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellPercentage(sender, e);
        }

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
            components = new System.ComponentModel.Container();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            ResourcesReport = new DevExpress.XtraReports.UI.DetailReportBand();
            BlankDetail = new DevExpress.XtraReports.UI.DetailBand();
            CategoryResources = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            subResources = new DevExpress.XtraReports.UI.XRSubreport();
            bindingSource2 = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            Detail.HeightF = 0F;
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable1});
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 40F;
            ReportHeader.Name = "ReportHeader";
            xrTable1.BackColor = System.Drawing.Color.LightSteelBlue;
            xrTable1.Dpi = 254F;
            xrTable1.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DXFontStyle.Bold);
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 0, 254F);
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow1});
            xrTable1.SizeF = new System.Drawing.SizeF(2770F, 40F);
            xrTable1.StylePriority.UseBackColor = false;
            xrTable1.StylePriority.UseFont = false;
            xrTable1.StylePriority.UsePadding = false;
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTableCell1,
            xrTableCell2,
            xrTableCell4,
            xrTableCell5,
            xrTableCell18,
            xrTableCell3,
            xrTableCell17,
            xrTableCell6,
            xrTableCell19,
            xrTableCell20});
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell1.Weight = 0.38989170776807874D;
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Weight = 0.62815883925675452D;
            xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CategoryPath")});
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell4.Weight = 0.46570396974198648D;
            xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Resources.Totals.TotalUseInProject")});
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell5.Weight = 0.2382671473258669D;
            xrTableCell5.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(FormatCellQuantity);
            xrTableCell18.Dpi = 254F;
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.Weight = 0.10830324840889945D;
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Weight = 0.2382671473258669D;
            xrTableCell17.Dpi = 254F;
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.Weight = 0.28158844696485612D;
            xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Resources.Totals.TotalValueInProject")});
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell6.Weight = 0.28158844696485606D;
            xrTableCell6.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(FormatCellTotal);
            xrTableCell19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Resources.Totals.TotalProjectPercentage")});
            xrTableCell19.Dpi = 254F;
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.StylePriority.UseTextAlignment = false;
            xrTableCell19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell19.Weight = 0.18411552312141719D;
            xrTableCell19.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(FormatCellPercentage);
            xrTableCell20.Dpi = 254F;
            xrTableCell20.Name = "xrTableCell20";
            xrTableCell20.Weight = 0.18411552312141719D;
            ResourcesReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            BlankDetail,
            CategoryResources});
            ResourcesReport.DataMember = "Resources";
            ResourcesReport.DataSource = bindingSource2;
            ResourcesReport.Dpi = 254F;
            ResourcesReport.Level = 0;
            ResourcesReport.Name = "ResourcesReport";
            BlankDetail.Dpi = 254F;
            BlankDetail.HeightF = 0F;
            BlankDetail.Name = "BlankDetail";
            CategoryResources.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail1});
            CategoryResources.Dpi = 254F;
            CategoryResources.Level = 0;
            CategoryResources.Name = "CategoryResources";
            CategoryResources.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(CategoryResourcesBeforePrint);
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            subResources});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 40F;
            Detail1.Name = "Detail1";
            subResources.Dpi = 254F;
            subResources.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subResources.Name = "subResources";
            subResources.SizeF = new System.Drawing.SizeF(2770F, 40F);
            bindingSource2.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources.ResourceCategoryReportModel);
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {Detail, ReportHeader, ResourcesReport, PageHeader});
            DataSource = bindingSource2;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            GroupHeader,
            HeaderRow,
            ColumnHeaders,
            RowData,
            RowData_OddRow,
            RowData_Totals,
            CellData_Number});
            Version = "23.2";
            Controls.SetChildIndex(PageHeader, 0);
            Controls.SetChildIndex(ResourcesReport, 0);
            Controls.SetChildIndex(ReportHeader, 0);
            Controls.SetChildIndex(Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
