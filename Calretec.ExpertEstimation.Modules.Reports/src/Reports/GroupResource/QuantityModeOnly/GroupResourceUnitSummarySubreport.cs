/*
 * Builds a DevExpress sub-report of per-unit summary rows and widens its table while it is being
 * constructed. The designer layout puts a title table and a column-header table in the report
 * header, above a data table that repeats for each UnitSummaries row. The constructor then adds
 * user-defined, unit and carbon factor columns, in that order. Each added column widens the page
 * by one header cell and inserts a data cell whose BeforePrint handler takes its text from the
 * detail band's current row. It also pads both header tables so all three stay aligned by column.
 */
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource.QuantityModeOnly
{
    /// <summary>
    /// Sub-report listing per-unit quantity totals, widened at run time by one column per
    /// user-defined field, selected unit and displayed carbon factor.
    /// </summary>
    public class GroupResourceUnitSummarySubreport : SubReportBase
    {
        #region Ctor

        /// <summary>
        /// The model supplies the base-class data and the three collections that decide how many
        /// columns are added; the order of the columns on the page follows the order of these
        /// loops.
        /// </summary>
        public GroupResourceUnitSummarySubreport(Models.ReportModels.GroupResource.GroupResourcesReportModel model) : base(model)
        {
            // Must run first, since the column methods below read and extend xrTable1, xrTable2
            // and xrTable3, which are created here.
            InitializeComponent();

            // Each loop adds one column per entry. An empty collection adds no columns and leaves
            // PageWidth at its designer value.
            foreach (var column in model.UserDefinedColumnValues)
            {
                this.AddUserDefinedColumn(column);
            }

            foreach (var unit in model.SelectedUnits)
            {
                this.AddUnitColumn(unit);
            }

            foreach (var displayedCarbonFactor in model.DisplayedCarbonFactors)
            {
                // Only the Id is captured for the cell's getter; the Name is used just as the
                // cell's Name.
                this.AddCarbonFactorColumn(displayedCarbonFactor.Id, displayedCarbonFactor.Name);
            }
        }

        #endregion

        #region Methods

        public void AddCarbonFactorColumn(Guid carbonFactorId, string carbonFactorName)
        {
            // Widens the page before the cell is inserted, so the width read is that of an
            // existing cell, not the new one.
            this.AdjustPageWidth();

            // Unlike unit and user-defined columns, carbon factor cells go to the penultimate
            // position.
            var cell = xrTable2.InsertTableCellToPenultimatePosition();
            cell.Name = carbonFactorName;
            cell.BeforePrint += this.DataCellOnBeforePrint(
                reportModel => reportModel.GetCarbonFactorUsage(carbonFactorId),
                this.DetailReport);
            // Delegates run in subscription order, so FormatCellTotal sees the text the data
            // handler has just set.
            cell.BeforePrint += FormatCellTotal;

            // xrTable1, xrTable2 and xrTable3 each start with 14 cells. Adding one to each per
            // column keeps the counts equal.
            this.AddPaddingCells();
        }

        /// <summary>
        /// User-defined values are shown exactly as returned and left-aligned, because this cell
        /// gets no FormatCellTotal handler.
        /// </summary>
        private void AddUserDefinedColumn(string userDefinedColumn)
        {
            this.AdjustPageWidth();

            var cell = xrTable2.InsertTableCell(DevExpress.XtraPrinting.TextAlignment.MiddleLeft);
            cell.Name = userDefinedColumn;
            // The lambda captures userDefinedColumn, so each added cell looks up its own column
            // key on every row.
            cell.BeforePrint += this.DataCellOnBeforePrint(
                model => model.GetUserDefinedColumn(userDefinedColumn),
                this.DetailReport);

            this.AddPaddingCells();
        }

        /// <summary>
        /// Unit cells first receive the row's unit total as text, and FormatCellTotal then formats
        /// that text.
        /// </summary>
        private void AddUnitColumn(string columnName)
        {
            this.AdjustPageWidth();

            var cell = xrTable2.InsertTableCell();
            cell.Name = columnName;
            // columnName is captured per call, so two units produce two cells with separate
            // getters.
            cell.BeforePrint += this.DataCellOnBeforePrint(
                model => model.GetUnitTotal(columnName),
                this.DetailReport);
            cell.BeforePrint += FormatCellTotal;

            this.AddPaddingCells();
        }

        /// <summary>
        /// Adds one empty cell each to the header and title tables, so both keep the same cell
        /// count as xrTable2 after every data-cell insert.
        /// </summary>
        private void AddPaddingCells()
        {
            xrTable1.InsertTableCellWithColumnIndex(0);
            xrTable3.InsertTableCellWithColumnIndex(0);
        }

        private void AdjustPageWidth()
        {
            // With the designer layout, the first call reads roughly 245 units (2870 × 0.2319 /
            // 2.7162 of total weight), so PageWidth goes from 3070 to about 3315. The int cast
            // drops any fraction.
            var columnWidth = (int)xrTable1.GetTableCellFromEnd(0).Width;
            // Every added column passes through here once. With two units and one carbon factor,
            // for example, PageWidth is raised three times.
            this.PageWidth += columnWidth;
        }

        /// <summary>
        /// Returns a handler instead of subscribing one, so each caller supplies its own
        /// row-to-text getter together with the band whose current row is read at print time.
        /// </summary>
        private BeforePrintEventHandler DataCellOnBeforePrint(Func<GroupResourceReportModel, string> propertyValue, DetailReportBand reportBand)
        {
            return (sender, args) =>
            {
                // If the sender is not a cell or the current row is not a
                // GroupResourceReportModel, the cell keeps whatever text it already has.
                if (sender is not XRTableCell cell) return;
                if (reportBand.GetCurrentRow() is not GroupResourceReportModel model) return;

                // The cell sits in Detail1 under DetailReport, so this runs for each printed
                // UnitSummaries entry and rewrites the text per row.
                cell.Text = propertyValue(model).ToString(System.Globalization.CultureInfo.InvariantCulture);
            };
        }

        #endregion

        #region Formatting Events

        /// <summary>
        /// These overrides only forward to the base. FormatCellQuantity is attached to the Quantity
        /// data cell in InitializeComponent, and FormatCellTotal is attached to the added unit and
        /// carbon factor cells.
        /// </summary>
        protected override void FormatCellQuantity(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellQuantity(sender, e);
        }

        protected override void FormatCellTotal(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellTotal(sender, e);
        }

        protected override void FormatCellRate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.FormatCellRate(sender, e);
        }
        #endregion


        #region Default

        /// <summary>
        /// bindingSource1 was constructed with components, so disposing components also releases
        /// it.
        /// </summary>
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
            ReportHeader2 = new ReportHeaderBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell13 = new XRTableCell();
            xrTableCell42 = new XRTableCell();
            xrTableCell44 = new XRTableCell();
            xrTableCell41 = new XRTableCell();
            xrTableCell43 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTable3 = new XRTable();
            xrTableRow4 = new XRTableRow();
            xrTableCell29 = new XRTableCell();
            xrTableCell30 = new XRTableCell();
            xrTableCell31 = new XRTableCell();
            xrTableCell34 = new XRTableCell();
            xrTableCell33 = new XRTableCell();
            xrTableCell32 = new XRTableCell();
            xrTableCell37 = new XRTableCell();
            xrTableCell25 = new XRTableCell();
            xrTableCell39 = new XRTableCell();
            xrTableCell27 = new XRTableCell();
            xrTableCell40 = new XRTableCell();
            xrTableCell28 = new XRTableCell();
            xrTableCell35 = new XRTableCell();
            xrTableCell38 = new XRTableCell();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable2 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell8 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            xrTableCell15 = new XRTableCell();
            xrTableCell16 = new XRTableCell();
            xrTableCell17 = new XRTableCell();
            xrTableCell18 = new XRTableCell();
            xrTableCell19 = new XRTableCell();
            xrTableCell20 = new XRTableCell();
            xrTableCell21 = new XRTableCell();
            xrTableCell22 = new XRTableCell();
            xrTableCell23 = new XRTableCell();
            xrTableCell24 = new XRTableCell();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // PageHeader
            // 
            PageHeader.HeightF = 0F;
            // 
            // Detail
            // 
            Detail.HeightF = 0.7707863F;
            // 
            // ReportHeader2
            // 
            ReportHeader2.Controls.AddRange(new XRControl[] { xrTable1, xrTable3 });
            ReportHeader2.Dpi = 254F;
            ReportHeader2.HeightF = 80F;
            ReportHeader2.Name = "ReportHeader2";
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 254F;
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new System.Drawing.SizeF(2870F, 40F);
            xrTable1.StyleName = "ColumnHeaders";
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell6, xrTableCell7, xrTableCell13, xrTableCell42, xrTableCell44, xrTableCell41, xrTableCell43, xrTableCell9, xrTableCell10 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Weight = 0.10410094453025126D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Weight = 0.1041009445302513D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Weight = 0.5015772915669539D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Weight = 0.2839116730885661D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Weight = 0.18927444527343035D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Text = "Unit";
            xrTableCell6.Weight = 0.09463722622511717D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Dpi = 254F;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Text = "Quantity";
            xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell7.Weight = 0.14195583988071492D;
            // 
            // xrTableCell13
            // 
            xrTableCell13.Dpi = 254F;
            xrTableCell13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Unit]") });
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell13.TextFormatString = "Per {0}";
            xrTableCell13.Weight = 0.14195583322522845D;
            // 
            // xrTableCell42
            // 
            xrTableCell42.Dpi = 254F;
            xrTableCell42.Name = "xrTableCell42";
            xrTableCell42.Weight = 0.18454258535843654D;
            // 
            // xrTableCell44
            // 
            xrTableCell44.Dpi = 254F;
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.Weight = 0.18454258244448898D;
            // 
            // xrTableCell41
            // 
            xrTableCell41.Dpi = 254F;
            xrTableCell41.Name = "xrTableCell41";
            xrTableCell41.Weight = 0.18454258966473616D;
            // 
            // xrTableCell43
            // 
            xrTableCell43.Dpi = 254F;
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.Weight = 0.18454259979893095D;
            // 
            // xrTableCell9
            // 
            xrTableCell9.Dpi = 254F;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Weight = 0.1845425853584365D;
            // 
            // xrTableCell10
            // 
            xrTableCell10.Dpi = 254F;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell10.Weight = 0.23186118713016768D;
            // 
            // xrTable3
            // 
            xrTable3.Dpi = 254F;
            xrTable3.ForeColor = System.Drawing.Color.DarkBlue;
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new XRTableRow[] { xrTableRow4 });
            xrTable3.SizeF = new System.Drawing.SizeF(2870F, 40F);
            xrTable3.StyleName = "GroupHeader";
            xrTable3.StylePriority.UseForeColor = false;
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new XRTableCell[] { xrTableCell29, xrTableCell30, xrTableCell31, xrTableCell34, xrTableCell33, xrTableCell32, xrTableCell37, xrTableCell25, xrTableCell39, xrTableCell27, xrTableCell40, xrTableCell28, xrTableCell35, xrTableCell38 });
            xrTableRow4.Dpi = 254F;
            xrTableRow4.Name = "xrTableRow4";
            xrTableRow4.Weight = 1D;
            // 
            // xrTableCell29
            // 
            xrTableCell29.Dpi = 254F;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.Weight = 0.1070027172212572D;
            // 
            // xrTableCell30
            // 
            xrTableCell30.Dpi = 254F;
            xrTableCell30.Name = "xrTableCell30";
            xrTableCell30.Weight = 0.1070027172212572D;
            // 
            // xrTableCell31
            // 
            xrTableCell31.Dpi = 254F;
            xrTableCell31.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.Text = "Unit Summary";
            xrTableCell31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell31.Weight = 0.5155585377227297D;
            // 
            // xrTableCell34
            // 
            xrTableCell34.Dpi = 254F;
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.Weight = 0.29182558376647444D;
            // 
            // xrTableCell33
            // 
            xrTableCell33.Dpi = 254F;
            xrTableCell33.Name = "xrTableCell33";
            xrTableCell33.Weight = 0.19455039562071388D;
            // 
            // xrTableCell32
            // 
            xrTableCell32.Dpi = 254F;
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.Weight = 0.09727519397725048D;
            // 
            // xrTableCell37
            // 
            xrTableCell37.Dpi = 254F;
            xrTableCell37.Name = "xrTableCell37";
            xrTableCell37.StylePriority.UseTextAlignment = false;
            xrTableCell37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell37.Weight = 0.14591279710649332D;
            // 
            // xrTableCell25
            // 
            xrTableCell25.Dpi = 254F;
            xrTableCell25.Name = "xrTableCell25";
            xrTableCell25.Weight = 0.14591279787251515D;
            // 
            // xrTableCell39
            // 
            xrTableCell39.Dpi = 254F;
            xrTableCell39.Name = "xrTableCell39";
            xrTableCell39.Weight = 0.18968663713572045D;
            // 
            // xrTableCell27
            // 
            xrTableCell27.Dpi = 254F;
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.Weight = 0.18968663713572048D;
            // 
            // xrTableCell40
            // 
            xrTableCell40.Dpi = 254F;
            xrTableCell40.Name = "xrTableCell40";
            xrTableCell40.Weight = 0.18968662659900326D;
            // 
            // xrTableCell28
            // 
            xrTableCell28.Dpi = 254F;
            xrTableCell28.Name = "xrTableCell28";
            xrTableCell28.Weight = 0.18968662539143571D;
            // 
            // xrTableCell35
            // 
            xrTableCell35.Dpi = 254F;
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.Weight = 0.1896866295129508D;
            // 
            // xrTableCell38
            // 
            xrTableCell38.Dpi = 254F;
            xrTableCell38.Name = "xrTableCell38";
            xrTableCell38.Weight = 0.2383242109719989D;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
            DetailReport.DataMember = "UnitSummaries";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrTable2 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 57.6667F;
            Detail1.HierarchyPrintOptions.Indent = 50.8F;
            Detail1.Name = "Detail1";
            // 
            // xrTable2
            // 
            xrTable2.Dpi = 254F;
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable2.SizeF = new System.Drawing.SizeF(2870F, 40F);
            xrTable2.StyleName = "RowData";
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell8, xrTableCell11, xrTableCell12, xrTableCell14, xrTableCell15, xrTableCell16, xrTableCell17, xrTableCell18, xrTableCell19, xrTableCell20, xrTableCell21, xrTableCell22, xrTableCell23, xrTableCell24 });
            xrTableRow2.Dpi = 254F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Weight = 0.10700273255796351D;
            // 
            // xrTableCell11
            // 
            xrTableCell11.Dpi = 254F;
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Weight = 0.10700273255796355D;
            // 
            // xrTableCell12
            // 
            xrTableCell12.Dpi = 254F;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Weight = 0.5155586291595158D;
            // 
            // xrTableCell14
            // 
            xrTableCell14.Dpi = 254F;
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Weight = 0.2918256444849684D;
            // 
            // xrTableCell15
            // 
            xrTableCell15.Dpi = 254F;
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.Weight = 0.19455042620436525D;
            // 
            // xrTableCell16
            // 
            xrTableCell16.Dpi = 254F;
            xrTableCell16.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Unit]") });
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.Weight = 0.09727521297982976D;
            // 
            // xrTableCell17
            // 
            xrTableCell17.Dpi = 254F;
            xrTableCell17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Quantity]") });
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.StylePriority.UseTextAlignment = false;
            xrTableCell17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell17.Weight = 0.1459127942933548D;
            xrTableCell17.BeforePrint += FormatCellQuantity;
            // 
            // xrTableCell18
            // 
            xrTableCell18.Dpi = 254F;
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.StylePriority.UseTextAlignment = false;
            xrTableCell18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell18.Weight = 0.14591279877013286D;
            // 
            // xrTableCell19
            // 
            xrTableCell19.Dpi = 254F;
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.Weight = 0.189686638033338D;
            // 
            // xrTableCell20
            // 
            xrTableCell20.Dpi = 254F;
            xrTableCell20.Name = "xrTableCell20";
            xrTableCell20.Weight = 0.1896866351193905D;
            // 
            // xrTableCell21
            // 
            xrTableCell21.Dpi = 254F;
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.Weight = 0.18968662749661827D;
            // 
            // xrTableCell22
            // 
            xrTableCell22.Dpi = 254F;
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.Weight = 0.18968663682576292D;
            // 
            // xrTableCell23
            // 
            xrTableCell23.Dpi = 254F;
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.Weight = 0.189686638033338D;
            // 
            // xrTableCell24
            // 
            xrTableCell24.Dpi = 254F;
            xrTableCell24.Name = "xrTableCell24";
            xrTableCell24.StylePriority.UseTextAlignment = false;
            xrTableCell24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell24.Weight = 0.2383239607389793D;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource.GroupResourceReportModel);
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataMember = "UnitSummaries";
            objectDataSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource.GroupResourceReportModel);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupResourceUnitSummarySubreport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { PageHeader, ReportHeader2, DetailReport, Detail });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = bindingSource1;
            PageWidth = 3070;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            StyleSheet.AddRange(new XRControlStyle[] { GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals, CellData_Number });
            Version = "21.2";
            Controls.SetChildIndex(Detail, 0);
            Controls.SetChildIndex(DetailReport, 0);
            Controls.SetChildIndex(ReportHeader2, 0);
            Controls.SetChildIndex(PageHeader, 0);
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }


        #endregion

        #endregion

        private System.ComponentModel.IContainer components;
        private ReportHeaderBand ReportHeader2;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Title row above the column headers; it is padded in step with xrTable1.
        /// </summary>
        private XRTable xrTable3;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell38;
        /// <summary>
        /// Column-header table; the width of its last cell is what AdjustPageWidth adds for each
        /// new column.
        /// </summary>
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        /// <summary>
        /// Bound to the UnitSummaries member through bindingSource1; DataCellOnBeforePrint reads
        /// its current row.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        /// <summary>
        /// Data table in Detail1; every data cell added at run time goes here.
        /// </summary>
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        /// <summary>
        /// Typed to GroupResourceReportModel and used as the data source of both the report and
        /// DetailReport.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
    }
}
