/*
 * Builds a wide DevExpress report that lists each group resource in a row with its quantity, rate
 * and per-type totals, and nests a cost estimate line subreport and a unit summaries subreport
 * beneath each row. InitializeComponent lays out a header table and a data table with thirteen
 * matching cells. The constructor then inserts extra header and data cells in step, widening the
 * page once per added column. Data cells for added columns read the current GroupResources row at
 * print time through a shared handler factory. For each resource row, the cost estimate band's
 * BeforePrint sets the visibility of both nested bands and assigns them fresh subreports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource.QuantityModeOnly
{
    /// <summary>
    /// Prints the group resources of one GroupResourcesReportModel, one row per resource. Under
    /// each row it nests a cost estimate line subreport and a unit summaries subreport. Optional
    /// columns are added at run time and widen the page.
    /// </summary>
    public class GroupResourcesQuantityModeOnlyReport : ExpertEstimationReport
    {
        /// <summary>
        /// Kept so that every nested subreport receives the whole report model, while each row
        /// comes from GroupResourceReport.
        /// </summary>
        private readonly GroupResourcesReportModel _model;

        /// <summary>
        /// Decides whether a Code column is added, and is also passed to every
        /// CostEstimateLineSubreport built for a resource.
        /// </summary>
        private readonly bool _showCodeAllocations;

        /// <summary>
        /// Owns bindingSource1 and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private BindingSource bindingSource1;
        private DetailReportBand GroupResourceReport;
        private DetailBand Detail1;
        private XRSubreport subCostEstimateLine;
        private DetailReportBand CostEstimateLinesDetailReport;
        private DetailBand Detail2;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell18;
        private XRTable xrTable2;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private DetailReportBand ResourceUnitSummaries;
        private DetailBand Detail3;
        private XRSubreport unitSummariesSubreport;

        /// <summary>
        /// showCodeAllocations defaults to false, so callers that omit it get no Code column and
        /// subreports built with false.
        /// </summary>
        public GroupResourcesQuantityModeOnlyReport(GroupResourcesReportModel model, bool showCodeAllocations = false)
            : base(model)
        {
            _model = model;
            _showCodeAllocations = showCodeAllocations;
            InitializeComponent();
            // Overrides the bindingSource1 assigned in InitializeComponent, so the report prints
            // from this one-element array.
            DataSource = new[] { model };

            // Columns must be added after InitializeComponent because they extend xrTable1 and
            // xrTable2. They appear in this order: user-defined, unit, carbon factor, then code.
            foreach (var userDefinedColumn in model.UserDefinedColumnValues)
            {
                // Each name becomes both the header text and the key passed to
                // GetUserDefinedColumn, so duplicate names produce duplicate columns that share a
                // cell Name.
                AddUserDefinedColumn(userDefinedColumn);
            }

            foreach (var unit in model.SelectedUnits)
            {
                AddUnitColumn(unit);
            }

            foreach (ItemSelectionModel carbonFactor in model.DisplayedCarbonFactors)
            {
                // Only the Id is captured for the per-row lookup, while Name becomes the header
                // text and the data cell's Name.
                AddCarbonFactorColumn(carbonFactor.Id, carbonFactor.Name);
            }

            if (showCodeAllocations)
            {
                AddCodeAllocationColumn();
            }
        }

        public void AddCarbonFactorColumn(Guid carbonFactorId, string carbonFactorName)
        {
            // Widens the page before inserting, while the last cell is still the one measured.
            AdjustPageWidth();

            // The header and data cells both go before the last cell, so they stay aligned as long
            // as both tables hold the same number of cells at this point.
            xrTable2.InsertTableCellToPenultimatePosition(TextAlignment.MiddleRight).Text = carbonFactorName;

            // Unlike the other added columns, carbon factor data cells go to the penultimate
            // position.
            var dataCell = xrTable1.InsertTableCellToPenultimatePosition(TextAlignment.MiddleRight);
            dataCell.Name = carbonFactorName;
            dataCell.BeforePrint += DataCellOnBeforePrint(
                model => model.GetCarbonFactorUsage(carbonFactorId),
                GroupResourceReport);
            // Handlers run in the order attached, so the text is set before the total formatting
            // is applied.
            dataCell.BeforePrint += FormatCellTotal;
        }
        private void AddCodeAllocationColumn()
        {
            AdjustPageWidth();

            AddHeaderCell("Code", TextAlignment.MiddleLeft);

            var dataCell = xrTable1.InsertTableCell(TextAlignment.MiddleLeft);
            dataCell.Name = "Code";
            dataCell.Padding = GroupResourcesReport.CodeAllocationColumnPadding;
            // Reads the value through an expression binding, with no BeforePrint lookup.
            dataCell.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[CodeAllocation]"));
        }

        private void AddUserDefinedColumn(string userDefinedColumn)
        {
            AdjustPageWidth();

            AddHeaderCell(userDefinedColumn, TextAlignment.MiddleLeft);

            var dataCell = xrTable1.InsertTableCell(TextAlignment.MiddleLeft);
            dataCell.Name = userDefinedColumn;
            // User-defined values print as left-aligned text with no numeric formatting handler,
            // unlike unit and carbon factor values.
            dataCell.BeforePrint += DataCellOnBeforePrint(
                model =>
                model.GetUserDefinedColumn(userDefinedColumn),
                GroupResourceReport);
        }

        private void AddUnitColumn(string columnName)
        {
            AdjustPageWidth();

            AddHeaderCell(columnName, TextAlignment.MiddleRight);

            var dataCell = xrTable1.InsertTableCell(TextAlignment.MiddleRight);
            dataCell.Name = columnName;
            dataCell.BeforePrint += DataCellOnBeforePrint(
                model => model.GetUnitTotal(columnName),
                GroupResourceReport);
            // FormatCellTotal is attached after the text handler, so it sees the unit total
            // already in the cell.
            dataCell.BeforePrint += FormatCellTotal;
        }

        private void AddHeaderCell(string columnName, TextAlignment textAlignment)
        {
            // Header cells use the same InsertTableCell call as their data cells, so each added
            // column keeps matching positions in both tables.
            xrTable2
                .InsertTableCell(textAlignment)
                .Text = columnName;
        }

        /// <summary>
        /// Each added column widens the page by the width of the current last data cell. For
        /// example, if that cell is 250 wide, PageWidth grows from 3070 to 3320.
        /// </summary>
        private void AdjustPageWidth()
        {
            // The cell is measured before the new one is inserted, so the page grows by that
            // cell's width whatever size the new column ends up with.
            int columnWidth = xrTable1.GetTableCellFromEnd(0).Width;
            PageWidth += columnWidth;
        }

        /// <summary>
        /// The value is read at print time from the band's current row, so one handler serves every
        /// resource row. propertyValue captures only the column key.
        /// </summary>
        private BeforePrintEventHandler DataCellOnBeforePrint(
            Func<GroupResourceReportModel, string> propertyValue,
            DetailReportBand reportBand)
        {
            // The closure captures propertyValue and reportBand, and every column passes
            // GroupResourceReport as the band.
            return (sender, args) =>
                {
                    // If there is no GroupResourceReportModel row, the cell keeps its existing
                    // text.
                    if (!(sender is XRTableCell cell
                          && reportBand.GetCurrentRow() is GroupResourceReportModel model))
                    {
                        return;
                    }

                    // Runs once for every printed resource row and overwrites the text left from
                    // the previous row.
                    cell.Text = propertyValue(model).ToString(CultureInfo.InvariantCulture);
                };
        }

        /// <summary>
        /// Wired to CostEstimateLinesDetailReport.BeforePrint, so it runs once per resource row
        /// before that band prints. It also drives the unit summaries band, which has no handler of
        /// its own.
        /// </summary>
        private void GroupResourceCostEstimateReportBeforePrint(object sender, CancelEventArgs e)
        {
            GroupResourceReportModel model = GroupResourceReport.GetCurrentRow() as GroupResourceReportModel;
            // When the current row is not a GroupResourceReportModel, both nested bands keep the
            // visibility and subreports set for the previous row.
            if (model == null)
            {
                return;
            }

            // The unit summaries band is refreshed for every resource, with or without lines.
            ProcessDisplayingItemUnitsReport(model);

            // The band is hidden when the lines are null or empty, and then no subreport is built.
            CostEstimateLinesDetailReport.Visible = model.CostEstimateLines != null
                                                    && model.CostEstimateLines.Any();
            if (!CostEstimateLinesDetailReport.Visible)
            {
                return;
            }

            // A new subreport is built for each resource because its DataSource is that resource's
            // own lines.
            var subreport = new CostEstimateLineSubreport(_model, _showCodeAllocations)
                                {
                                    DataSource = model.CostEstimateLines
                                };

            // Assign the ReportSource to the subreport
            subCostEstimateLine.ReportSource = subreport;
        }

        /// <summary>
        /// Builds the unit summaries subreport from a one-element array holding only this resource,
        /// while its constructor still receives the full report model.
        /// </summary>
        private void ProcessDisplayingItemUnitsReport(GroupResourceReportModel resource)
        {
            var showSubreport = !resource.UnitSummaries.IsNullOrEmpty();
            // Visibility is reset for every resource because one band object serves all rows, so a
            // previous resource's setting would otherwise carry over.
            ResourceUnitSummaries.Visible = showSubreport;

            if (!showSubreport)
            {
                return;
            }

            // Assign the ReportSource to the subreport
            unitSummariesSubreport.ReportSource = new GroupResourceUnitSummarySubreport(_model)
                                                      {
                                                          DataSource = new[] { resource }
                                                      };
        }

        /// <summary>
        /// These three overrides only call the base formatting, and the cells in
        /// InitializeComponent attach them by name as BeforePrint handlers.
        /// </summary>
        protected override void FormatCellQuantity(object sender, CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        protected override void FormatCellTotal(object sender, CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellRate(object sender, CancelEventArgs e)
        {
            base.FormatCellRate(sender, e);
        }

        /// <summary>
        /// Attached to AfterPrint, so ResizeToA4 runs only after the whole report has printed at
        /// its widened PageWidth.
        /// </summary>
        private void GroupResourcesQuantityModeOnlyReport_AfterPrint(object sender, EventArgs e)
        {
            ResizeToA4();
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against components never having been assigned by InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Dpi 254 makes all sizes tenths of a millimetre, so the 2870-wide tables start 200
        /// narrower than the 3070-wide custom page. Both tables have thirteen cells in the same
        /// column order, and their widths follow the cell weights. Inside GroupResourceReport,
        /// CostEstimateLinesDetailReport is level 0 and ResourceUnitSummaries is level 1, so for
        /// each resource the lines subreport prints before the unit summaries. The Other header
        /// cell takes its text from ReportInformation.OtherResourceTypeTitle.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            xrTable2 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell2 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell13 = new XRTableCell();
            xrTableCell17 = new XRTableCell();
            xrTableCell21 = new XRTableCell();
            xrTableCell22 = new XRTableCell();
            xrTableCell23 = new XRTableCell();
            xrTableCell24 = new XRTableCell();
            xrTableCell26 = new XRTableCell();
            xrTableCell27 = new XRTableCell();
            xrTableCell31 = new XRTableCell();
            bindingSource1 = new BindingSource(components);
            GroupResourceReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell9 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell16 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            xrTableCell15 = new XRTableCell();
            xrTableCell29 = new XRTableCell();
            xrTableCell30 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableCell34 = new XRTableCell();
            xrTableCell32 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell18 = new XRTableCell();
            CostEstimateLinesDetailReport = new DetailReportBand();
            Detail2 = new DetailBand();
            subCostEstimateLine = new XRSubreport();
            ResourceUnitSummaries = new DetailReportBand();
            Detail3 = new DetailBand();
            unitSummariesSubreport = new XRSubreport();
            ((ISupportInitialize)xrTable2).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // PageHeader
            PageHeader.Controls.AddRange(new XRControl[] { xrTable2 });
            PageHeader.HeightF = 100F;
            PageHeader.PrintOn = PrintOnPages.NotWithReportFooter;
            PageHeader.Controls.SetChildIndex(xrTable2, 0);

            // xrTable2
            xrTable2.Dpi = 254F;
            xrTable2.LocationFloat = new PointFloat(0F, 60F);
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable2.SizeF = new SizeF(2870F, 40F);
            xrTable2.StyleName = "ColumnHeaders";

            // xrTableRow1
            xrTableRow1.Cells.AddRange(new XRTableCell[]
                                           {
                                               xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell13,
                                               xrTableCell17, xrTableCell21, xrTableCell22, xrTableCell23, xrTableCell24,
                                               xrTableCell26, xrTableCell27, xrTableCell31
                                           });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;

            // xrTableCell2
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.StylePriority.UseForeColor = false;
            xrTableCell2.Text = "Line #";
            xrTableCell2.Weight = 0.14192808539257556D;

            // xrTableCell3
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UseForeColor = false;
            xrTableCell3.Text = "Description";
            xrTableCell3.Weight = 0.6967378712957024D;

            // xrTableCell4
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.StylePriority.UseForeColor = false;
            xrTableCell4.Text = "Formula";
            xrTableCell4.Weight = 0.5161021249272437D;

            // xrTableCell5
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseForeColor = false;
            xrTableCell5.Text = "Resource";
            xrTableCell5.Weight = 0.25805106012694634D;

            // xrTableCell13
            xrTableCell13.Dpi = 254F;
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.StylePriority.UseForeColor = false;
            xrTableCell13.Text = "Unit";
            xrTableCell13.Weight = 0.1290255361686593D;

            // xrTableCell17
            xrTableCell17.Dpi = 254F;
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.StylePriority.UseForeColor = false;
            xrTableCell17.StylePriority.UseTextAlignment = false;
            xrTableCell17.Text = "Quantity";
            xrTableCell17.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell17.Weight = 0.1935383030697363D;

            // xrTableCell21
            xrTableCell21.Dpi = 254F;
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.StylePriority.UseForeColor = false;
            xrTableCell21.StylePriority.UseTextAlignment = false;
            xrTableCell21.Text = "Rate";
            xrTableCell21.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell21.Weight = 0.19353829294745706D;

            // xrTableCell22
            xrTableCell22.Dpi = 254F;
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.StylePriority.UseForeColor = false;
            xrTableCell22.StylePriority.UseTextAlignment = false;
            xrTableCell22.Text = "Labour";
            xrTableCell22.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell22.Weight = 0.2515997804190472D;

            // xrTableCell23
            xrTableCell23.Dpi = 254F;
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.StylePriority.UseForeColor = false;
            xrTableCell23.StylePriority.UseTextAlignment = false;
            xrTableCell23.Text = "Material";
            xrTableCell23.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell23.Weight = 0.25159979026291396D;

            // xrTableCell24
            xrTableCell24.Dpi = 254F;
            xrTableCell24.Name = "xrTableCell24";
            xrTableCell24.StylePriority.UseForeColor = false;
            xrTableCell24.StylePriority.UseTextAlignment = false;
            xrTableCell24.Text = "Plant";
            xrTableCell24.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell24.Weight = 0.251599790262914D;

            // xrTableCell26
            xrTableCell26.Dpi = 254F;
            xrTableCell26.Name = "xrTableCell26";
            xrTableCell26.StylePriority.UseForeColor = false;
            xrTableCell26.StylePriority.UseTextAlignment = false;
            xrTableCell26.Text = "Subcontract";
            xrTableCell26.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell26.Weight = 0.2515997833398916D;

            // xrTableCell27
            xrTableCell27.DataBindings.AddRange(new XRBinding[]
                                                    {
                                                        new XRBinding("Text", null, "ReportInformation.OtherResourceTypeTitle")
                                                    });
            xrTableCell27.Dpi = 254F;
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.StylePriority.UseForeColor = false;
            xrTableCell27.StylePriority.UseTextAlignment = false;
            xrTableCell27.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell27.Weight = 0.25159980302762514D;

            // xrTableCell31
            xrTableCell31.Dpi = 254F;
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.StylePriority.UseForeColor = false;
            xrTableCell31.StylePriority.UseTextAlignment = false;
            xrTableCell31.Text = "Total";
            xrTableCell31.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell31.Weight = 0.3161125303916561D;

            // bindingSource1
            bindingSource1.DataSource = typeof(GroupResourcesReportModel);

            // GroupResourceReport
            GroupResourceReport.Bands.AddRange(new Band[] { Detail1, CostEstimateLinesDetailReport, ResourceUnitSummaries });
            GroupResourceReport.DataMember = "GroupResources";
            GroupResourceReport.DataSource = bindingSource1;
            GroupResourceReport.Dpi = 254F;
            GroupResourceReport.Level = 0;
            GroupResourceReport.Name = "GroupResourceReport";

            // Detail1
            Detail1.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 60F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseBackColor = false;

            // xrTable1
            xrTable1.Dpi = 254F;
            xrTable1.LocationFloat = new PointFloat(0F, 20F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable1.SizeF = new SizeF(2870F, 40F);
            xrTable1.StyleName = "GroupHeader";

            // xrTableRow2
            xrTableRow2.Cells.AddRange(new XRTableCell[]
                                           {
                                               xrTableCell9, xrTableCell12, xrTableCell11, xrTableCell16, xrTableCell14,
                                               xrTableCell15, xrTableCell29, xrTableCell30, xrTableCell8, xrTableCell34,
                                               xrTableCell32, xrTableCell6, xrTableCell18
                                           });
            xrTableRow2.Dpi = 254F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;

            // xrTableCell9
            xrTableCell9.Dpi = 254F;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Weight = 0.11913357125292622D;

            // xrTableCell12
            xrTableCell12.Dpi = 254F;
            xrTableCell12.Multiline = true;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Text = "[Description]";
            xrTableCell12.Weight = 0.5848375423720599D;

            // xrTableCell11
            xrTableCell11.Dpi = 254F;
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Weight = 0.4332129908813035D;

            // xrTableCell16
            xrTableCell16.Dpi = 254F;
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.Text = "[Name]";
            xrTableCell16.Weight = 0.21660650921212204D;

            // xrTableCell14
            xrTableCell14.Dpi = 254F;
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Text = "[Unit]";
            xrTableCell14.Weight = 0.10830325185176698D;

            // xrTableCell15
            xrTableCell15.Dpi = 254F;
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseTextAlignment = false;
            xrTableCell15.Text = "[BaseQuantity]";
            xrTableCell15.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell15.Weight = 0.16245487640050343D;
            xrTableCell15.BeforePrint += FormatCellQuantity;

            // xrTableCell29
            xrTableCell29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.Rate") });
            xrTableCell29.Dpi = 254F;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.StylePriority.UseTextAlignment = false;
            xrTableCell29.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell29.Weight = 0.16245487089191535D;
            xrTableCell29.BeforePrint += FormatCellRate;

            // xrTableCell30
            xrTableCell30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.LabourTotal") });
            xrTableCell30.Dpi = 254F;
            xrTableCell30.Name = "xrTableCell30";
            xrTableCell30.StylePriority.UseTextAlignment = false;
            xrTableCell30.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell30.Weight = 0.2111913343629252D;
            xrTableCell30.BeforePrint += FormatCellTotal;

            // xrTableCell8
            xrTableCell8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.MaterialTotal") });
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell8.Weight = 0.21119133436292525D;
            xrTableCell8.BeforePrint += FormatCellTotal;

            // xrTableCell34
            xrTableCell34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.PlantTotal") });
            xrTableCell34.Dpi = 254F;
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.StylePriority.UseTextAlignment = false;
            xrTableCell34.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell34.Weight = 0.21119133298577814D;
            xrTableCell34.BeforePrint += FormatCellTotal;

            // xrTableCell32
            xrTableCell32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.SubcontractTotal") });
            xrTableCell32.Dpi = 254F;
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.StylePriority.UseTextAlignment = false;
            xrTableCell32.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell32.Weight = 0.2111913350514987D;
            xrTableCell32.BeforePrint += FormatCellTotal;

            // xrTableCell6
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.OtherTotal") });
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell6.Weight = 0.2111913336743516D;
            xrTableCell6.BeforePrint += FormatCellTotal;

            // xrTableCell18
            xrTableCell18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupResources.Total") });
            xrTableCell18.Dpi = 254F;
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.StylePriority.UseTextAlignment = false;
            xrTableCell18.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell18.Weight = 0.2653429657973967D;
            xrTableCell18.BeforePrint += FormatCellTotal;

            // CostEstimateLinesDetailReport
            CostEstimateLinesDetailReport.Bands.AddRange(new Band[] { Detail2 });
            CostEstimateLinesDetailReport.Dpi = 254F;
            CostEstimateLinesDetailReport.Level = 0;
            CostEstimateLinesDetailReport.Name = "CostEstimateLinesDetailReport";
            CostEstimateLinesDetailReport.BeforePrint += GroupResourceCostEstimateReportBeforePrint;

            // Detail2
            Detail2.Controls.AddRange(new XRControl[] { subCostEstimateLine });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 40F;
            Detail2.Name = "Detail2";

            // subCostEstimateLine
            subCostEstimateLine.Dpi = 254F;
            subCostEstimateLine.LocationFloat = new PointFloat(0F, 0F);
            subCostEstimateLine.Name = "subCostEstimateLine";
            subCostEstimateLine.SizeF = new SizeF(2870F, 40F);

            // ResourceUnitSummaries
            ResourceUnitSummaries.Bands.AddRange(new Band[] { Detail3 });
            ResourceUnitSummaries.Dpi = 254F;
            ResourceUnitSummaries.Level = 1;
            ResourceUnitSummaries.Name = "ResourceUnitSummaries";

            // Detail3
            Detail3.Controls.AddRange(new XRControl[] { unitSummariesSubreport });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 40.45829F;
            Detail3.HierarchyPrintOptions.Indent = 50.8F;
            Detail3.Name = "Detail3";

            // unitSummariesSubreport
            unitSummariesSubreport.Dpi = 254F;
            unitSummariesSubreport.LocationFloat = new PointFloat(0F, 0F);
            unitSummariesSubreport.Name = "unitSummariesSubreport";
            unitSummariesSubreport.SizeF = new SizeF(2870F, 40F);

            // GroupResourcesQuantityModeOnlyReport
            Bands.AddRange(new Band[] { Detail, PageHeader, GroupResourceReport, PageFooter });
            DataSource = bindingSource1;
            PageWidth = 3070;
            PaperKind = DXPaperKind.Custom;
            StyleSheet.AddRange(new XRControlStyle[]
                                    {
                                        GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals,
                                        CellData_Number
                                    });
            Version = "21.2";
            AfterPrint += GroupResourcesQuantityModeOnlyReport_AfterPrint;
            Controls.SetChildIndex(PageFooter, 0);
            Controls.SetChildIndex(GroupResourceReport, 0);
            Controls.SetChildIndex(PageHeader, 0);
            Controls.SetChildIndex(Detail, 0);
            ((ISupportInitialize)xrTable2).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
