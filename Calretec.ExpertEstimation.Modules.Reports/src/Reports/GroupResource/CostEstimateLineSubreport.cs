/*
 * Prints one row per cost-estimate line from a designer-built layout. xrTable1 in the Detail band
 * is the data row, and xrTable2 and xrTable3 are header tables in the ReportHeader of a nested
 * DetailReport band. After InitializeComponent, the constructor appends optional columns, and each
 * insert widens PageWidth and pads both header tables. During printing, BeforePrint handlers fill
 * and format the added cells from the current row. For each row with nested lines,
 * DetailReportBeforePrint builds a fresh subreport with the same column options, so the nesting
 * can repeat to any depth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource
{
    /// <summary>
    /// Subreport listing the cost-estimate lines of a grouped resource. Optional columns are added
    /// at construction, and it nests itself for deeper line breakdowns.
    /// </summary>
    public class CostEstimateLineSubreport : SubReportBase
    {
        /// <summary>
        /// This flag is kept only so that nested subreports built in DetailReportBeforePrint get
        /// the same setting; the constructor itself reads the parameter.
        /// </summary>
        private readonly bool _showCodeAllocations;

        /// <summary>
        /// These three collections are stored by reference and passed unchanged to every nested
        /// subreport. The constructor enumerates each of them, so a null collection throws there.
        /// </summary>
        private readonly IReadOnlyCollection<string> _reportModelUserDefinedColumnValues;
        private readonly IReadOnlyCollection<string> _reportModelSelectedUnits;
        private readonly IReadOnlyCollection<ItemSelectionModel> _displayedCarbonFactors;

        /// <summary>
        /// Takes the user-defined, unit and carbon factor columns from the group resources report
        /// model whose lines it prints.
        /// </summary>
        public CostEstimateLineSubreport(GroupResourcesReportModel reportModel, bool showCodeAllocations)
            : this(reportModel.ReportInformation, reportModel.UserDefinedColumnValues, reportModel.SelectedUnits,
                showCodeAllocations, reportModel.DisplayedCarbonFactors)
        {
        }

        /// <summary>
        /// For example, two user-defined columns, one unit, one carbon factor and code allocations
        /// switched on give five extra cells in xrTable1. They also give five padding cells in each
        /// header table and five page-width steps.
        /// </summary>
        public CostEstimateLineSubreport(ReportInfoModel reportInfoModel,
            IReadOnlyCollection<string> userDefinedColumnValues,
            IReadOnlyCollection<string> selectedUnits,
            bool showCodeAllocations,
            IReadOnlyCollection<ItemSelectionModel> displayedCarbonFactors)
            : base(reportInfoModel)
        {
            // This call must run first. It creates xrTable1, xrTable2 and xrTable3 and sets
            // PageWidth to 3270, so adding columns before it would hit unset tables, and calling
            // it afterwards would reset the widened page.
            InitializeComponent();
            _showCodeAllocations = showCodeAllocations;
            _reportModelUserDefinedColumnValues = userDefinedColumnValues;
            _reportModelSelectedUnits = selectedUnits;
            _displayedCarbonFactors = displayedCarbonFactors;
            // Columns are added in this order: user-defined, then units, then carbon factors, then
            // code allocation. Each step widens the page and extends the header tables, so
            // changing the order changes where each column ends up.
            foreach (string userDefinedColumn in _reportModelUserDefinedColumnValues)
            {
                AddUserDefinedColumn(userDefinedColumn);
            }

            foreach (string unitColumn in _reportModelSelectedUnits)
            {
                AddUnitColumn(unitColumn);
            }

            foreach (var carbonFactorColumn in _displayedCarbonFactors)
            {
                AddCarbonFactorColumn(carbonFactorColumn.Id, carbonFactorColumn.Name);
            }
            
            // The code allocation column is added last, after all other optional columns.
            if (showCodeAllocations)
            {
                AddCodeAllocationColumn();
            }
        }

        private void AddCodeAllocationColumn()
        {
            // This column is added after all the others, so its page-width step reads whatever
            // cell is last in xrTable1 at that point.
            AdjustPageWidth();

            var newCell = xrTable1.InsertTableCell(DevExpress.XtraPrinting.TextAlignment.MiddleLeft)!;
            newCell.Name = "Code";
            newCell.Padding = GroupResourcesReport.CodeAllocationColumnPadding;
            // Unlike the unit and carbon columns, this cell's text comes from an expression
            // binding on CodeAllocation, and no number formatter is attached, so the value prints
            // as bound.
            newCell.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[CodeAllocation]"));

            AddPaddingCells();
        }

        /// <summary>
        /// This method is public, so a caller can add a carbon column after construction. Such a
        /// column is not in _displayedCarbonFactors, so it does not reappear in nested subreports.
        /// </summary>
        public void AddCarbonFactorColumn(Guid carbonFactorId, string carbonFactorName)
        {
            AdjustPageWidth();

            // Carbon factor cells go in second to last, so the last column of xrTable1 stays last.
            // Unit and user-defined columns use InsertTableCell instead.
            var newCell = xrTable1.InsertTableCellToPenultimatePosition(DevExpress.XtraPrinting.TextAlignment.MiddleRight)!;
            newCell.Name = carbonFactorName;
            // carbonFactorId is captured per call, so each added cell reads its own factor from
            // the row being printed.
            newCell.BeforePrint += DataCellOnBeforePrint(model => model.GetCarbonFactorUsage(carbonFactorId));
            // This handler is attached after the one that sets the text, so it formats the value
            // written by DataCellOnBeforePrint.
            newCell.BeforePrint += FormatCellTotal;

            AddPaddingCells();
        }

        /// <summary>
        /// The name only labels the cell. Nested levels repeat this column because the list is
        /// passed down.
        /// </summary>
        private void AddUserDefinedColumn(string userDefinedColumn)
        {
            AdjustPageWidth();
            // A user-defined cell gets no binding or BeforePrint handler here, so it only holds a
            // named empty slot in the row.
            var newCell = xrTable1.InsertTableCell(DevExpress.XtraPrinting.TextAlignment.MiddleLeft);
            newCell.Name = userDefinedColumn;
           
            AddPaddingCells();
        }

        /// <summary>
        /// columnName is both the cell Name and the key passed to GetUnitTotal. A duplicate unit
        /// name gives two cells with the same Name showing the same total.
        /// </summary>
        private void AddUnitColumn(string columnName)
        {
            AdjustPageWidth();

            var newCell = xrTable1.InsertTableCell(DevExpress.XtraPrinting.TextAlignment.MiddleRight);
            newCell.Name = columnName;
            newCell.BeforePrint += DataCellOnBeforePrint(model => model.GetUnitTotal(columnName));
            newCell.BeforePrint += FormatCellTotal;

            AddPaddingCells();
        }

        /// <summary>
        /// Keeps the two header tables (xrTable2 and xrTable3) at the same column count as the data
        /// table xrTable1. Every Add*Column method calls this once per inserted data cell, so that
        /// header and data columns stay lined up.
        /// </summary>
        private void AddPaddingCells()
        {
            xrTable2.InsertTableCellWithColumnIndex(0);
            xrTable3.InsertTableCellWithColumnIndex(0);
        }

        private void AdjustPageWidth()
        {
            // Each added column takes the width of xrTable1's last cell and grows the page by that
            // amount. For example, a last cell 200 units wide on a 3270-unit page gives 3470. This
            // must run before the insert so that the width is read from the designer's last
            // column.
            var columnWidth = xrTable1.GetTableCellFromEnd(0).Width;
            // The growth adds up: if the last cell stays 200 wide, three added columns take the
            // page from 3270 to 3870.
            PageWidth += columnWidth;
        }

        /// <summary>
        /// Builds a BeforePrint handler that writes the string from propertyValue into the cell. It
        /// does nothing if the sender is not a table cell or the current row is not a
        /// CostEstimateLineReportModel, and the cell then keeps its existing text.
        /// </summary>
        private BeforePrintEventHandler DataCellOnBeforePrint(Func<CostEstimateLineReportModel, string> propertyValue)
        {
            return (sender, args) =>
            {
                if (sender is not XRTableCell cell)
                {
                    return;
                }

                // The as cast yields null for a row of any other type instead of throwing.
                var reportModel = GetCurrentRow() as CostEstimateLineReportModel;
                if (reportModel == null)
                {
                    return;
                }

                // InvariantCulture is passed here, so the cell text does not depend on the
                // machine's culture settings.
                cell.Text = propertyValue.Invoke(reportModel).ToString(CultureInfo.InvariantCulture);
            };
       }

        /// <summary>
        /// Hides the nested band when the current row has no group resource lines. Otherwise it
        /// builds a new subreport with the same column options, so nested levels keep the same
        /// column layout.
        /// </summary>
        private void DetailReportBeforePrint(object sender, CancelEventArgs e)
        {
            var reportModel = GetCurrentRow() as CostEstimateLineReportModel;

            // A null anywhere in the chain (the row, GroupResource or CostEstimateLines) makes
            // this false. An empty list still shows the band.
            DetailReport.Visible = reportModel?.GroupResource?.CostEstimateLines != null;
            if (!DetailReport.Visible)
            {
                return;
            }

            // The nesting goes one level deeper for every row that has a GroupResource with lines,
            // and it stops only where that chain reaches null.
            var subreport = new CostEstimateLineSubreport(
                    ReportInformation,
                    _reportModelUserDefinedColumnValues,
                    _reportModelSelectedUnits,
                    _showCodeAllocations,
                    _displayedCarbonFactors)
                {
                    DataSource = reportModel.GroupResource.CostEstimateLines,
                };
            // ReportSource is replaced on every row, so each printed row gets its own subreport.
            // That subreport's constructor reruns InitializeComponent and every column addition.
            // The DataSource initializer runs after that constructor, so it replaces the
            // designer's bindingSource1.
            subGroupResourceCostEstimateLine.ReportSource = subreport!;
        }

        /// <summary>
        /// This only forwards to the base formatter. The designer wires xrTableCell15,
        /// xrTableCell32 and xrTableCell33 to this name.
        /// </summary>
        protected override void FormatCellQuantity(object sender, CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        /// <summary>
        /// This forwards to the base. It is used by the bound total cells and by every added unit
        /// and carbon cell.
        /// </summary>
        protected override void FormatCellTotal(object sender, CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellRate(object sender, CancelEventArgs e)
        {
            base.FormatCellRate(sender, e);
        }

        /// <summary>
        /// This forwards to the base. It is attached to xrTableRow2's BeforePrint, so it runs for
        /// each data row.
        /// </summary>
        public override void StyleRowBeforePrint(object sender, CancelEventArgs e)
        {
            base.StyleRowBeforePrint(sender, e);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// InitializeComponent sets this, typed by CostEstimateLineReportModel, as the report's
        /// DataSource. It is created inside components, so Dispose releases it.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;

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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell46 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell35 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell43 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell42 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell44 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell41 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell45 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell47 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell39 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            subGroupResourceCostEstimateLine = new DevExpress.XtraReports.UI.XRSubreport();
            ShowProductionColumns = new DevExpress.XtraReports.UI.FormattingRule();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell33 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell34 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable1 });
            Detail.HeightF = 40F;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource.CostEstimateLineReportModel);
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1, ReportHeader });
            DetailReport.DataMember = "Resource.CostEstimateLines";
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            DetailReport.Visible = false;
            DetailReport.BeforePrint += DetailReportBeforePrint;
            // 
            // Detail1
            // 
            Detail1.Dpi = 254F;
            Detail1.HeightF = 0F;
            Detail1.Name = "Detail1";
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable3, xrTable2, subGroupResourceCostEstimateLine });
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 120F;
            ReportHeader.Name = "ReportHeader";
            // 
            // xrTable3
            // 
            xrTable3.BackColor = Color.FromArgb(238, 221, 238);
            xrTable3.Dpi = 254F;
            xrTable3.Font = new DXFont("Arial", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80F);
            xrTable3.Name = "xrTable3";
            xrTable3.Padding = new PaddingInfo(11, 10, 0, 0, 254F);
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
            xrTable3.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable3.StylePriority.UseBackColor = false;
            xrTable3.StylePriority.UseFont = false;
            xrTable3.StylePriority.UsePadding = false;
            xrTable3.StylePriority.UseTextAlignment = false;
            xrTable3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell25, xrTableCell27, xrTableCell28, xrTableCell46, xrTableCell48, xrTableCell20, xrTableCell21, xrTableCell31, xrTableCell5, xrTableCell35, xrTableCell43, xrTableCell42, xrTableCell44, xrTableCell41, xrTableCell36 });
            xrTableRow3.Dpi = 254F;
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Weight = 1D;
            // 
            // xrTableCell25
            // 
            xrTableCell25.Dpi = 254F;
            xrTableCell25.Font = new DXFont("Wingdings", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", (byte)2) });
            xrTableCell25.Name = "xrTableCell25";
            xrTableCell25.StylePriority.UseFont = false;
            xrTableCell25.Text = "Ç";
            xrTableCell25.Weight = 0.11913357125292622D;
            // 
            // xrTableCell27
            // 
            xrTableCell27.Dpi = 254F;
            xrTableCell27.Font = new DXFont("Arial", 6F);
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.StylePriority.UseFont = false;
            xrTableCell27.Text = "Estimate for [ResourceName]";
            xrTableCell27.Weight = 0.3898916939966086D;
            // 
            // xrTableCell28
            // 
            xrTableCell28.Dpi = 254F;
            xrTableCell28.Name = "xrTableCell28";
            xrTableCell28.Weight = 0.30324909196433614D;
            // 
            // xrTableCell46
            // 
            xrTableCell46.Dpi = 254F;
            xrTableCell46.Name = "xrTableCell46";
            xrTableCell46.Weight = 0.21660649819494585D;
            // 
            // xrTableCell48
            // 
            xrTableCell48.Dpi = 254F;
            xrTableCell48.Name = "xrTableCell48";
            xrTableCell48.Weight = 0.11371841155234658D;
            // 
            // xrTableCell20
            // 
            xrTableCell20.Dpi = 254F;
            xrTableCell20.Name = "xrTableCell20";
            xrTableCell20.Weight = 0.19494584837545123D;
            // 
            // xrTableCell21
            // 
            xrTableCell21.Dpi = 254F;
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.Weight = 0.19494584837545129D;
            // 
            // xrTableCell31
            // 
            xrTableCell31.Dpi = 254F;
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.Weight = 0.19494584837545123D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Weight = 0.243682309092167D;
            // 
            // xrTableCell35
            // 
            xrTableCell35.Dpi = 254F;
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.Weight = 0.2166064957849385D;
            // 
            // xrTableCell43
            // 
            xrTableCell43.Dpi = 254F;
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.Weight = 0.2166064804641778D;
            // 
            // xrTableCell42
            // 
            xrTableCell42.Dpi = 254F;
            xrTableCell42.Name = "xrTableCell42";
            xrTableCell42.Weight = 0.2166065052528244D;
            // 
            // xrTableCell44
            // 
            xrTableCell44.Dpi = 254F;
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.Weight = 0.21660649578493857D;
            // 
            // xrTableCell41
            // 
            xrTableCell41.Dpi = 254F;
            xrTableCell41.Name = "xrTableCell41";
            xrTableCell41.Weight = 0.21660649578493846D;
            // 
            // xrTableCell36
            // 
            xrTableCell36.Dpi = 254F;
            xrTableCell36.Name = "xrTableCell36";
            xrTableCell36.Weight = 0.270758153040917D;
            // 
            // xrTable2
            // 
            xrTable2.BackColor = Color.FromArgb(238, 221, 238);
            xrTable2.Dpi = 254F;
            xrTable2.Font = new DXFont("Arial", 6F);
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new PaddingInfo(11, 10, 0, 0, 254F);
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable2.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable2.StylePriority.UseBackColor = false;
            xrTable2.StylePriority.UseFont = false;
            xrTable2.StylePriority.UsePadding = false;
            xrTable2.StylePriority.UseTextAlignment = false;
            xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCell3, xrTableCell4, xrTableCell45, xrTableCell47, xrTableCell13, xrTableCell17, xrTableCell19, xrTableCell22, xrTableCell39, xrTableCell23, xrTableCell38, xrTableCell40, xrTableCell37, xrTableCell24 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new DXFont("Wingdings", 8.25F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", (byte)2) });
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.Text = "É";
            xrTableCell1.Weight = 0.11913357125292622D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Text = "Estimate for [ResourceName]";
            xrTableCell3.Weight = 0.3898916939966086D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Weight = 0.30324909196433597D;
            // 
            // xrTableCell45
            // 
            xrTableCell45.Dpi = 254F;
            xrTableCell45.Name = "xrTableCell45";
            xrTableCell45.Weight = 0.21660649819494582D;
            // 
            // xrTableCell47
            // 
            xrTableCell47.Dpi = 254F;
            xrTableCell47.Name = "xrTableCell47";
            xrTableCell47.Weight = 0.11371841155234656D;
            // 
            // xrTableCell13
            // 
            xrTableCell13.Dpi = 254F;
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Weight = 0.19494584837545123D;
            // 
            // xrTableCell17
            // 
            xrTableCell17.Dpi = 254F;
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.Weight = 0.19494584837545126D;
            // 
            // xrTableCell19
            // 
            xrTableCell19.Dpi = 254F;
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.Weight = 0.1949458483754512D;
            // 
            // xrTableCell22
            // 
            xrTableCell22.Dpi = 254F;
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.Weight = 0.24368230633787302D;
            // 
            // xrTableCell39
            // 
            xrTableCell39.Dpi = 254F;
            xrTableCell39.Name = "xrTableCell39";
            xrTableCell39.Weight = 0.21660650232638698D;
            // 
            // xrTableCell23
            // 
            xrTableCell23.Dpi = 254F;
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.Weight = 0.21660649130921072D;
            // 
            // xrTableCell38
            // 
            xrTableCell38.Dpi = 254F;
            xrTableCell38.Name = "xrTableCell38";
            xrTableCell38.Weight = 0.21660649130921072D;
            // 
            // xrTableCell40
            // 
            xrTableCell40.Dpi = 254F;
            xrTableCell40.Name = "xrTableCell40";
            xrTableCell40.Weight = 0.2166065078349751D;
            // 
            // xrTableCell37
            // 
            xrTableCell37.Dpi = 254F;
            xrTableCell37.Name = "xrTableCell37";
            xrTableCell37.Weight = 0.21660649130921075D;
            // 
            // xrTableCell24
            // 
            xrTableCell24.Dpi = 254F;
            xrTableCell24.Name = "xrTableCell24";
            xrTableCell24.Weight = 0.2707581447780347D;
            // 
            // subGroupResourceCostEstimateLine
            // 
            subGroupResourceCostEstimateLine.CanShrink = true;
            subGroupResourceCostEstimateLine.Dpi = 254F;
            subGroupResourceCostEstimateLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            subGroupResourceCostEstimateLine.Name = "subGroupResourceCostEstimateLine";
            subGroupResourceCostEstimateLine.SizeF = new System.Drawing.SizeF(3070F, 40F);
            // 
            // ShowProductionColumns
            // 
            ShowProductionColumns.Condition = "[CostEstimateCalulationMode] == 'Production'";
            ShowProductionColumns.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            ShowProductionColumns.Name = "ShowProductionColumns";
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 254F;
            xrTable1.EvenStyleName = "RowData";
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.OddStyleName = "RowData_OddRow";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow2 });
            xrTable1.SizeF = new System.Drawing.SizeF(3070F, 40F);
            xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell10, xrTableCell12, xrTableCell11, xrTableCell16, xrTableCell14, xrTableCell15, xrTableCell32, xrTableCell33, xrTableCell7, xrTableCell29, xrTableCell30, xrTableCell8, xrTableCell34, xrTableCell6, xrTableCell18 });
            xrTableRow2.Dpi = 254F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            xrTableRow2.BeforePrint += StyleRowBeforePrint;
            // 
            // xrTableCell10
            // 
            xrTableCell10.Dpi = 254F;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Text = "[LineNumber]";
            xrTableCell10.Weight = 0.11913357400722038D;
            // 
            // xrTableCell12
            // 
            xrTableCell12.Dpi = 254F;
            xrTableCell12.Multiline = true;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Text = "[Name]";
            xrTableCell12.Weight = 0.3898916912423145D;
            // 
            // xrTableCell11
            // 
            xrTableCell11.Dpi = 254F;
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Text = "[Formula]";
            xrTableCell11.Weight = 0.3032490919643359D;
            // 
            // xrTableCell16
            // 
            xrTableCell16.Dpi = 254F;
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.Text = "[ResourceName]";
            xrTableCell16.Weight = 0.21660649268635773D;
            // 
            // xrTableCell14
            // 
            xrTableCell14.Dpi = 254F;
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Text = "[ResourceUnit]";
            xrTableCell14.Weight = 0.11371841017519954D;
            // 
            // xrTableCell15
            // 
            xrTableCell15.Dpi = 254F;
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseTextAlignment = false;
            xrTableCell15.Text = "[Quantity]";
            xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell15.Weight = 0.19494584562115722D;
            xrTableCell15.BeforePrint += FormatCellQuantity;
            // 
            // xrTableCell32
            // 
            xrTableCell32.Dpi = 254F;
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.StylePriority.UseTextAlignment = false;
            xrTableCell32.Text = "[Production]";
            xrTableCell32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell32.Weight = 0.1949458490640248D;
            xrTableCell32.BeforePrint += FormatCellQuantity;
            // 
            // xrTableCell33
            // 
            xrTableCell33.Dpi = 254F;
            xrTableCell33.Name = "xrTableCell33";
            xrTableCell33.StylePriority.UseTextAlignment = false;
            xrTableCell33.Text = "[Number]";
            xrTableCell33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell33.Weight = 0.1949458490640248D;
            xrTableCell33.BeforePrint += FormatCellQuantity;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Dpi = 254F;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Text = "[ResourceRate]";
            xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell7.Weight = 0.243682302206432D;
            xrTableCell7.BeforePrint += FormatCellRate;
            // 
            // xrTableCell29
            // 
            xrTableCell29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new XRBinding("Text", null, "LabourTotal")
            });
            xrTableCell29.Dpi = 254F;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.StylePriority.UseTextAlignment = false;
            xrTableCell29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell29.Weight = 0.21660649544065178D;
            xrTableCell29.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell30
            // 
            xrTableCell30.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new XRBinding("Text", null, "MaterialTotal")
            });
            xrTableCell30.Dpi = 254F;
            xrTableCell30.Name = "xrTableCell30";
            xrTableCell30.StylePriority.UseTextAlignment = false;
            xrTableCell30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell30.Weight = 0.21660652986932744D;
            xrTableCell30.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell8
            // 
            xrTableCell8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new XRBinding("Text", null, "PlantTotal")
            });
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell8.Weight = 0.2166064968177989D;
            xrTableCell8.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell34
            // 
            xrTableCell34.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new XRBinding("Text", null, "SubcontractTotal")
            });
            xrTableCell34.Dpi = 254F;
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.StylePriority.UseTextAlignment = false;
            xrTableCell34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell34.Weight = 0.2166064954406517D;
            xrTableCell34.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell6
            // 
            xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new XRBinding("Text", null, "OtherTotal")
            });
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell6.Weight = 0.21660649544065175D;
            xrTableCell6.BeforePrint += FormatCellTotal;
            // 
            // xrTableCell18
            // 
            xrTableCell18.Dpi = 254F;
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.StylePriority.UseTextAlignment = false;
            xrTableCell18.Text = "[Total]";
            xrTableCell18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell18.Weight = 0.2707581282522703D;
            xrTableCell18.BeforePrint += FormatCellTotal;
            // 
            // CostEstimateLineSubreport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, DetailReport, PageHeader });
            DataSource = bindingSource1;
            FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] { ShowProductionColumns });
            PageWidth = 3270;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals, CellData_Number, xrControlStyle1 });
            Version = "18.2";
            Controls.SetChildIndex(PageHeader, 0);
            Controls.SetChildIndex(DetailReport, 0);
            Controls.SetChildIndex(Detail, 0);
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        #endregion

        #endregion

        /// <summary>
        /// InitializeComponent hides this band, and DetailReportBeforePrint sets its visibility per
        /// row. Its ReportHeader holds xrTable2 at the top, the subreport below it and xrTable3 at
        /// the bottom.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader;
        /// <summary>
        /// This subreport sits at y 40 between the two header tables and can shrink. It gets a new
        /// ReportSource each time DetailReportBeforePrint shows the band.
        /// </summary>
        private XRSubreport subGroupResourceCostEstimateLine;
        /// <summary>
        /// This rule sets Visible to true when the row's CostEstimateCalulationMode equals
        /// 'Production'. It is registered in the FormattingRuleSheet.
        /// </summary>
        private FormattingRule ShowProductionColumns;

        private XRControlStyle xrControlStyle1;

        /// <summary>
        /// This is the data row table, with 15 designer cells and RowData and RowData_OddRow as its
        /// even and odd row styles. All optional columns are inserted into it.
        /// </summary>
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell7;
        /// <summary>
        /// xrTableCell29, xrTableCell30, xrTableCell8, xrTableCell34 and xrTableCell6 get their
        /// text through an XRBinding on the labour, material, plant, subcontract and other totals.
        /// The other data cells put bracketed field names in Text.
        /// </summary>
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell18;



        /// <summary>
        /// This is the lower header table, at y 80 and 3070 wide. Its first cell uses the Wingdings
        /// font, and its second shows "Estimate for [ResourceName]" in 6-point Arial.
        /// </summary>
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell36;

        private XRTable xrTable2;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell17;

        private XRTableCell xrTableCell32;

        private XRTableCell xrTableCell33;

        private XRTableCell xrTableCell46;

        private XRTableCell xrTableCell48;

        private XRTableCell xrTableCell45;

        private XRTableCell xrTableCell47;
    }
}
