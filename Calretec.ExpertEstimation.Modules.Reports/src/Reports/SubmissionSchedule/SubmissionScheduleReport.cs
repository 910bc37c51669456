/*
 * Binds one SubmissionScheduleReportModel as the report's data, then widens the designer layout at
 * construction time. It appends a column for each user-defined column, displayed unit and carbon
 * factor, plus an optional %CV column. Each column gets a header cell and an item-detail cell
 * whose text is read from the current Items row when it prints. Except for %CV, each column also
 * gets matching cells in the three project-totals tables. At print time, BeforePrint handlers
 * cancel all but one totals table, based on two flags captured in the constructor.
 */
using System;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubmissionSchedule
{
    public partial class SubmissionScheduleReport : ExpertEstimationReport, ICreateUserDefinedColumns, ICreateUnitColumns
    {
        private readonly SubmissionScheduleReportModel _reportModel;
        /// <summary>
        /// Copied once from the model so the totals handlers below need no model lookup while
        /// printing.
        /// </summary>
        private readonly bool _showSalesTaxTotals;
        private readonly bool _sellTotalsExcludingTax;

        public SubmissionScheduleReport(SubmissionScheduleReportModel reportModel)
            : base(reportModel)
        {
            _reportModel = reportModel;

            // Must run before the column loops, because they insert cells into tables the designer
            // code creates.
            InitializeComponent();

            // Replaces the designer's binding source with a one-element array, so the report body
            // iterates exactly once over this model.
            DataSource = new[] { reportModel };
            _showSalesTaxTotals = reportModel.ShowSalesTaxTotals;
            _sellTotalsExcludingTax = reportModel.SellTotalsExcludingTax;

            foreach (var userDefinedColumn in reportModel.UserDefinedColumns)
            {
                AddUserDefinedColumn(userDefinedColumn);
            }

            foreach (var unitColumn in reportModel.DisplayedUnitColumns)
            {
                AddUnitColumn(unitColumn);
            }

            foreach (var unitColumn in reportModel.DisplayedFactorColumns)
            {
                AddFactorColumn(unitColumn);
            }

            if (reportModel.ShowPercentageCvColumn)
            {
                AddCvColumn();
            }

            // Detail2 holds all three totals tables, so this hides project totals whatever the tax
            // flags say.
            Detail2.Visible = reportModel.ShowProjectTotal;
        }

        /// <summary>
        /// Adds no totals cells. Its border bindings fall back to 'None' and 0 instead of keeping
        /// the style's value. A null CvPercentage prints as empty text.
        /// </summary>
        private void AddCvColumn()
        {
            AdjustPageWidth();

            AddHeaderCell("%CV");
            var cell = AddDataCell("%CV");
            cell.BeforePrint += DataCellOnBeforePrint(
                reportModel => reportModel.CvPercentage?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty, SubmissionScheduleItemsReport, false);
            cell.ExpressionBindings.AddRange(new[]
            {
                new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', 'None')"),
                new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, 0)")
            });
            // Subscribed after the text handler, so percentage formatting sees the text that was
            // just set.
            cell.BeforePrint += FormatCellPercentage;
        }

        public void AddUserDefinedColumn(string userDefinedColumn)
        {
            AdjustPageWidth();

            AddHeaderCell(userDefinedColumn);
            var cell = AddDataCell(userDefinedColumn);
            // Not number-formatted, and AddTotalCells(true, ...) adds blank totals cells only to
            // keep the columns aligned.
            cell.BeforePrint += DataCellOnBeforePrint(
                reportModel => reportModel.GetUserColumnValue(userDefinedColumn), SubmissionScheduleItemsReport, false);

            AddTotalCells(true, userDefinedColumn);
        }

        public void AddUnitColumn(string unit)
        {
            AdjustPageWidth();

            AddHeaderCell(unit);
            var cell = AddDataCell(unit);
            cell.BeforePrint += DataCellOnBeforePrint(
                reportModel => reportModel.GetUnitTotalValue(unit), SubmissionScheduleItemsReport, true);
            cell.ExpressionBindings.AddRange(new[]
            {
                new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
                new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")
            });

            AddTotalCells(false, unit);
        }

        public void AddFactorColumn(IHaveIdAndName factor)
        {
            AdjustPageWidth();

            AddHeaderCell(factor.Name);
            var cell = AddDataCell(factor.Name);
            // Values are looked up by factor.Id, but the totals lookup in AddTotalCells uses
            // factor.Name as the UnitTotals key.
            cell.BeforePrint += DataCellOnBeforePrint(
                reportModel => reportModel.GetCarbonFactorTotalValue(factor.Id), SubmissionScheduleItemsReport, true);
            cell.ExpressionBindings.AddRange(new[]
            {
                new ExpressionBinding("BeforePrint", "Borders", "Iif([IsSummation] = True, 'Top', ?)"),
                new ExpressionBinding("BeforePrint", "BorderWidth", "Iif([IsSummation] = True, 1, ?)")
            });

            AddTotalCells(false, factor.Name);
        }

        void SubmissionScheduleReportBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ResizeToA4();
        }

        /// <summary>
        /// These overrides only forward to the base class; the designer code subscribes them to
        /// many cells.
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

        /// <summary>
        /// Every item row is passed to XrTableRowFormatter for row-level styling; senders that are
        /// not table rows are ignored.
        /// </summary>
        public void XrTableRow2BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is XRTableRow tableRow)) return;

            XrTableRowFormatter.ApplyStyleInformation(tableRow);
        }

        /// <summary>
        /// Prints the plain "Total for Project" table only when sales tax totals are hidden.
        /// </summary>
        private void ShowStandardProjectTotal(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_showSalesTaxTotals) e.Cancel = true;
        }

        /// <summary>
        /// Example: with showSalesTaxTotals true and sellTotalsExcludingTax true, this table prints
        /// while both other totals tables are cancelled.
        /// </summary>
        private void ShowProjectAndTaxTotalsWithoutSellIncludingTax(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_showSalesTaxTotals) e.Cancel = true;
            if (!_sellTotalsExcludingTax) e.Cancel = true;
        }

        /// <summary>
        /// With showSalesTaxTotals true and sellTotalsExcludingTax false, only this table survives.
        /// </summary>
        private void ShowProjectAndTaxTotalsWithSellIncludingTax(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_showSalesTaxTotals) e.Cancel = true;
            if (_sellTotalsExcludingTax) e.Cancel = true;
        }

        /// <summary>
        /// Inserts a cell into each totals table even when it stays empty, so every totals table
        /// keeps the same column count as the header and detail tables.
        /// </summary>
        private void AddTotalCells(bool emptyCells, string columnName)
        {
            var standardTotalCell = tableTotal.InsertTableCell(TextAlignment.MiddleRight);
            standardTotalCell.Name = columnName;
            var excludeTaxTotalCell = tableTaxTotalsWithSellIncTax.InsertTableCell(TextAlignment.MiddleRight);
            // RowSpan 2 and 3 match the two-row and three-row tables, so one cell covers the
            // table's full height. BottomRight alignment then puts the value on the last row.
            excludeTaxTotalCell.RowSpan = 2;
            var includeTaxTotalCell = tableTaxTotals.InsertTableCell(TextAlignment.MiddleRight);
            includeTaxTotalCell.RowSpan = 3;

            if (emptyCells) return;
            // A column with no entry in UnitTotals keeps blank totals cells with no formatter
            // attached.
            if (!_reportModel.UnitTotals.TryGetValue(columnName, out var unitTotal)) return;

            // Invariant culture keeps the decimal separator independent of the current thread's
            // culture.
            var totalValue = unitTotal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            standardTotalCell.Text = totalValue;
            standardTotalCell.BeforePrint += FormatCellTotal;
            excludeTaxTotalCell.Text = totalValue;
            excludeTaxTotalCell.BeforePrint += FormatCellTotal;
            excludeTaxTotalCell.TextAlignment = TextAlignment.BottomRight;
            includeTaxTotalCell.Text = totalValue;
            includeTaxTotalCell.BeforePrint += FormatCellTotal;
            includeTaxTotalCell.TextAlignment = TextAlignment.BottomRight;
        }

        private XRTableCell AddDataCell(string userDefinedColumn)
        {
            var cell = tableItemDetail.InsertTableCell(TextAlignment.MiddleRight);

            cell.Name = userDefinedColumn;

            return cell;
        }

        private void AddHeaderCell(string userDefinedColumn)
        {
            var cell = tableHeaders.InsertTableCell(TextAlignment.MiddleRight);

            cell.Text = userDefinedColumn;
        }

        /// <summary>
        /// Reads the header cell's width before the new cell is inserted, and grows PageWidth by
        /// that amount for each added column.
        /// </summary>
        private void AdjustPageWidth()
        {
            var currentFirstHeaderCell = tableHeaders.GetTableCellFromEnd(0);
            var currentFirstHeaderCellWidth = currentFirstHeaderCell.Width;

            PageWidth += currentFirstHeaderCellWidth;
        }

        /// <summary>
        /// The returned handler reads the band's current row instead of the cell's own binding
        /// context. It does nothing if the sender is not a cell or the row is not an item model.
        /// </summary>
        private BeforePrintEventHandler DataCellOnBeforePrint(
            Func<SubmissionScheduleItemReportModel, string> propertyValue,
            DetailReportBand reportBand,
            bool formatCellTotal)
        {
            return (sender, args) =>
            {
                if (!(sender is XRTableCell cell) || !(reportBand.GetCurrentRow() is SubmissionScheduleItemReportModel reportModel))
                    return;

                cell.Text = propertyValue(reportModel).ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Runs after the text is set, so total formatting applies to the freshly read
                // value.
                if (formatCellTotal) FormatCellTotal(sender, args);
            };
        }
    }
}
