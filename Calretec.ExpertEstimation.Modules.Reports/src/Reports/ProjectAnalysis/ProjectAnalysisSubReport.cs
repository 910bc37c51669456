/*
 * Prints one level of a tree of project analysis items and nests a new instance of itself for each
 * item that has sub-items, so the depth of the printout follows the data. The constructor appends
 * one column per selected unit and per selected factor to both the detail table and the section
 * footer table, widening the page each time. For each row, Detail_BeforePrint prints items without
 * sub-items as plain lines, while SubCodesDetailReportBeforePrint prints a header, a nested report
 * and a totals footer for items with sub-items. Both handlers reapply indentation and cell colours
 * from the current item, because the same cell objects are reused for every row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectAnalysis
{
    public partial class ProjectAnalysisSubReport : SubReportBase
    {
        /// <summary>
        /// Kept so that every nested instance is built from the same model and so gets the same
        /// unit and factor columns.
        /// </summary>
        private readonly ProjectAnalysisReportModel _reportModel;

        /// <summary>
        /// Makes the paper settings in CodeDetailSubreportAfterPrint apply only on the first
        /// AfterPrint of this instance.
        /// </summary>
        private bool _hasPreviouslyLoaded;

        public ProjectAnalysisSubReport(ProjectAnalysisReportModel reportModel) : base(reportModel)
        {
            this.InitializeComponent();
            _reportModel = reportModel;

            // Each selected unit, then each selected factor, adds one cell to the detail row and
            // one to the footer row, so both rows gain the same number of cells.
            foreach (var selectedUnit in reportModel.SelectedUnits)
            {
                AdUnitTotalColumn(selectedUnit, DevExpress.XtraPrinting.TextAlignment.MiddleRight);
            }
            foreach (var selectedFactor in reportModel.SelectedFactors)
            {
                AddFactorColumn(selectedFactor.Name, selectedFactor.Id, DevExpress.XtraPrinting.TextAlignment.MiddleRight);
            }
        }

        private void AdUnitTotalColumn(string columnName, DevExpress.XtraPrinting.TextAlignment textAlignment)
        {
            // Runs before the cell is inserted, so the width is measured from a cell that already
            // exists in tableDetail.
            AdjustPageWidth();

            var cell= tableDetail.InsertTableCell(textAlignment, false);
            cell.Name = columnName;
            // The lambda captures columnName, so the unit total is looked up again for each row
            // when it prints, not once here.
            cell.BeforePrint += DataCellOnBeforePrint(r =>
            {
                return r.GetUnitTotal(columnName);
            });

            // The footer gets a matching cell so that its totals line up under the detail column.
            var sectionFooterCell = this.tableSectionDetailsFooter.InsertTableCell(textAlignment, false);
            sectionFooterCell.Name = columnName;
            sectionFooterCell.BeforePrint += DataCellOnBeforePrint(r =>
            {
                return r.GetUnitTotal(columnName);
            });
        }
        private void AddFactorColumn(string factorName, Guid factorId, DevExpress.XtraPrinting.TextAlignment textAlignment)
        {
            AdjustPageWidth();

            var cell = tableDetail.InsertTableCell(textAlignment, false);
            cell.Name = factorName;
            // The total is looked up by factor Id; the name only labels the cell.
            cell.BeforePrint += DataCellOnBeforePrint(r =>
            {
                return r.GetFactorTotal(factorId);
            });

            var sectionFooterCell = this.tableSectionDetailsFooter.InsertTableCell(textAlignment, false);
            sectionFooterCell.Name = factorName;
            sectionFooterCell.BeforePrint += DataCellOnBeforePrint(r =>
            {
                return r.GetFactorTotal(factorId);
            });
        }

        private void AdjustPageWidth()
        {
            // Worked example: if the measured cell is 150 wide, PageWidth goes from 3370 to 3520
            // and the header table from 3170 to 3320.
            var width = tableDetail.GetTableCellFromEnd(0).Width;
            this.PageWidth += width;
            this.tableSectionDetailsHeader.Width = this.tableSectionDetailsHeader.Width + width;
        }

        private BeforePrintEventHandler DataCellOnBeforePrint(Func<ProjectAnalysisItemModel, string> propertyValue)
        {
            // Leaves the cell text unchanged when the sender is not a table cell or the current
            // row is not an item model.
            return (sender, args) =>
            {
                if (!(sender is XRTableCell cell))
                    return;

                if (!(this.GetCurrentRow() is ProjectAnalysisItemModel reportModel))
                    return;

                cell.Text = propertyValue.Invoke(reportModel).ToString(CultureInfo.InvariantCulture);

                // Runs after the text is set, so the formatting applies to the new value.
                FormatCellQuantity(sender, args);
            };

        }

        private void ColourCell(XRTableCell cell, System.Windows.Media.Color? definedCellColour)
        {
            // The same cell object prints every row, so the colours are reset first; otherwise one
            // row's colour would carry over to the next row.
            cell.ResetForeColor();
            cell.ResetBackColor();

            var backgroundColour = CreateColour(definedCellColour);

            // Transparent means no colour is set, so the cell keeps its reset defaults.
            if (backgroundColour == Color.Transparent)
                return;

            cell.BackColor = backgroundColour;
            cell.ForeColor = backgroundColour.ResolveForegroundOptimistically();
        }

        private static Color CreateColour(System.Windows.Media.Color? colour)
        {
            // A null colour and the shared transparent default both return Color.Transparent. Any
            // other colour is copied channel by channel, so alpha 255, red 200, green 0, blue 0
            // becomes Color.FromArgb(255, 200, 0, 0).
            if (colour.HasValue && (colour != CommonConstants.DefaultTransparent))
            {
                return Color.FromArgb((int)colour.Value.A, colour.Value.R, colour.Value.G,
                    colour.Value.B);
            }

            return Color.Transparent;
        }

        private void CodeDetailSubreportAfterPrint(object sender, EventArgs e)
        {
            if (_hasPreviouslyLoaded)
                return;

            // The page is laid out on the custom designer width, and after the first print it is
            // switched to A4 and scaled to fit one page wide.
            this.PrintingSystem.PageSettings.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.PrintingSystem.Document.AutoFitToPagesWidth = 1;
            _hasPreviouslyLoaded = true;
        }

        private void Detail_BeforePrint(object sender, CancelEventArgs e)
        {
            if (!(GetCurrentRow() is ProjectAnalysisItemModel reportModel))
                return;

            // Items with sub-items are hidden here because SubCodesDetailReport prints them as a
            // header and a footer.
            Detail.Visible = !reportModel.HasSubItems;

            //Padding is set in the Report.Designer file. Setting here to preserve it.

            PadCell(CellDetailName, reportModel.Level);

            // Row colouring is applied first and cell colours after it, so any defined cell colour
            // shows over the row colouring.
            XrTableRowFormatter.ApplyLineColouring(reportModel, rowChildDetails);
            ColourCell(CellDetailName, reportModel.NameCellColour);
            ColourCell(CellDetailSectionTotal, reportModel.TotalCellColour);
            ColourCell(CellDetailPercentageCost, reportModel.PercentTotalCostColour);
            ColourCell(CellDetailPercentageSell, reportModel.PercentContractValueColour);
            ColourCell(CellDetailLabour, reportModel.LabourCellColour);
            ColourCell(CellDetailMaterial, reportModel.MaterialCellColour);
            ColourCell(CellDetailPlant, reportModel.PlantCellColour);
            ColourCell(CellDetailContractValue, reportModel.SubcontractCellColor);
            ColourCell(CellDetailOther, reportModel.OtherCellColour);
            ColourCell(CellDetailPercentageDirect, reportModel.PercentDirectCostCellColour);
            ColourCell(CellDetailPercentParent, reportModel.PercentParentCellColour);
        }

        private void SubCodesDetailReportBeforePrint(object sender, CancelEventArgs e)
        {
            if (!(GetCurrentRow() is ProjectAnalysisItemModel reportModel))
                return;

            // A null list and an empty list both count as having no sub-items.
            bool hasSubItems = !reportModel.SubItems.IsNullOrEmpty();
            SubCodesDetailReport.Visible = hasSubItems;

            // A fresh instance is built for each parent row and bound to that row's SubItems; its
            // constructor adds the same columns again. Setting the source to null for leaf rows
            // clears the source left by the previous row and ends the nesting.
            subCodeDetails.ReportSource = hasSubItems
                ? new ProjectAnalysisSubReport(_reportModel)
                {
                    DataSource = reportModel.SubItems
                }
                : null;

            if (!hasSubItems)
                return;

            // The header and the footer are both indented by the parent's level, so each section
            // lines up with its own depth.
            PadCell(cellHeaderSectionName, reportModel.Level);
            PadCell(cellFooterSectionName, reportModel.Level);

            XrTableRowFormatter.ApplyLineColouring(reportModel, rowParentDetails);
            XrTableRowFormatter.ApplyLineColouring(reportModel, rowParentDetailsFooter);
            ColourCell(cellHeaderSectionName, reportModel.NameCellColour);
            ColourCell(cellFooterSectionName, reportModel.NameCellColour);


            ColourCell(CellFooterTotal, reportModel.TotalCellColour);
            ColourCell(CellFooterPercentageCost, reportModel.PercentTotalCostColour);
            ColourCell(CellFooterPercentageSell, reportModel.PercentContractValueColour);
            ColourCell(CellFooterLabour, reportModel.LabourCellColour);
            ColourCell(CellFooterMaterial, reportModel.MaterialCellColour);
            ColourCell(CellFooterPlant, reportModel.PlantCellColour);
            ColourCell(CellFooterContractValue, reportModel.SubcontractCellColor);
            ColourCell(CellFooterOther, reportModel.OtherCellColour);
            ColourCell(CellFooterPercentageDirect, reportModel.PercentDirectCostCellColour);
            ColourCell(CellFooterPercentageParent, reportModel.PercentParentCellColour);
        }

        private static void PadCell(XRTableCell cell, int detailLevel)
        {
            if (detailLevel < 1)
                return;

            // Level 2 gives a left padding of 60 and a right padding of 10, while top, bottom and
            // Dpi are kept. Levels below 1 keep the designer padding.
            int padding = detailLevel * 30;
            var existingPadding = cell.Padding;
            cell.Padding = new DevExpress.XtraPrinting.PaddingInfo
            {
                Dpi = existingPadding.Dpi,
                Top = existingPadding.Top,
                Bottom = existingPadding.Bottom,
                Left = padding,
                Right = 10
            };
        }

        /// <summary>
        /// Each of these overrides only calls the base method; the designer attaches these names as
        /// BeforePrint handlers on the cells and tables.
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

        protected override void FormatCellPercentage(object sender, CancelEventArgs e)
        {
            base.FormatCellPercentage(sender, e);
        }

        protected override void StyleTableBeforePrint(object sender, CancelEventArgs e)
        {
            base.StyleTableBeforePrint(sender, e);
        }


    }
}
