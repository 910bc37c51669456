/*
 * Lays out a subcontractor sub-report: a heading row per subcontractor, then an item table with a
 * header and a totals footer. After the layout is built, the constructor snapshots the colour
 * settings of the item and footer rows and their cells. Before each item prints, its band handler
 * resets the description indent and restores that snapshot. It then greys both rows if the item is
 * excluded. The cell-format overrides pass straight through to the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails
{
	public partial class SubcontractorSubReport : SubReportBase
	{
		private static readonly Color ExcludedColor = Color.Gray;

		/// <summary>
		/// Holds each control's ForeColor and style-priority flags, captured once; RestoreStyles
		/// writes these back before each item.
		/// </summary>
		private readonly (XRControl Control, Color ForeColor, bool UseForeColor, bool UseBackColor)[] originalStyles;

		private readonly PaddingInfo descriptionCellPadding;

		public SubcontractorSubReport(ReportInfoModel reportInformation) : base(reportInformation)
		{
			this.InitializeComponent();
			// Must follow InitializeComponent so that the captured values are the designer's
			// settings rather than defaults.
			this.originalStyles = new XRControl[] { this.xrTableRow3, this.xrTableRow2 }
				.Concat(this.xrTableRow3.Cells.Cast<XRControl>())
				.Concat(this.xrTableRow2.Cells.Cast<XRControl>())
				.Select(c => (c, c.ForeColor, c.StylePriority.UseForeColor, c.StylePriority.UseBackColor))
				.ToArray();
			// PadCell replaces the padding outright, so the base value is kept to reset the cell
			// before every item. Without the reset, an item that follows an indented one would
			// keep its indent.
			this.descriptionCellPadding = this.descriptionDataCell.Padding;
			this.SubContractorDetailBand.BeforePrint += this.SubContractorDetailBand_BeforePrint;
		}

		private void SubContractorDetailBand_BeforePrint(object sender, CancelEventArgs e)
		{
			var model = this.DetailReport.GetCurrentRow() as SubcontractorComparisonSubcontractorDetailsReportItemModel;

			if (model == null)
			{
				return;
			}

			this.descriptionDataCell.Padding = this.descriptionCellPadding;
			PadCell(this.descriptionDataCell, model.IndentLevel);

			// Undoes any grey left by a previous excluded item before this item decides its own
			// style.
			this.RestoreStyles();

			if (model.IsExcluded)
			{
				// Greys the item row and the footer totals row; styles are restored for each item, so
				// the footer stays grey only when the last item is excluded.
				ApplyExcludedStyle(this.xrTableRow3, this.xrTableRow2);
			}
		}

		private void RestoreStyles()
		{
			foreach (var (control, foreColor, useForeColor, useBackColor) in this.originalStyles)
			{
				control.ForeColor = foreColor;
				control.StylePriority.UseForeColor = useForeColor;
				control.StylePriority.UseBackColor = useBackColor;
			}
		}

		private static void ApplyExcludedStyle(params XRTableRow[] rows)
		{
			foreach (var row in rows)
			{
				row.ForeColor = ExcludedColor;
				// With style priority off, the control's own grey ForeColor wins over the
				// stylesheet's row styles.
				row.StylePriority.UseForeColor = false;

				foreach (var cell in row.Cells.Cast<XRTableCell>())
				{
					cell.ForeColor = ExcludedColor;
					cell.StylePriority.UseForeColor = false;
					cell.StylePriority.UseBackColor = false;
				}
			}
		}

		private static void PadCell(XRTableCell cell, int? detailLevel)
		{
			// A null or non-positive level leaves the padding just reset from the saved base
			// value.
			if (detailLevel <= 0 || detailLevel is null)
				return;

			// For example, IndentLevel 2 gives a left padding of 30 and a right padding of 10, in
			// the existing padding's Dpi. The checked multiply throws OverflowException for huge
			// levels.
			var level = checked(detailLevel.Value * 15);
			var paddingInfo = cell.Padding;

			cell.Padding = new PaddingInfo
			{
				Dpi = paddingInfo.Dpi,
				Top = paddingInfo.Top,
				Bottom = paddingInfo.Bottom,
				Left = level,
				Right = 10
			};
		}

		private void SubcontractorRowBeforePrint(object sender, CancelEventArgs e)
		{
			if (!(sender is XRTable)) return;

			_ = this.GetCurrentRow() as SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel;
		}

		/// <summary>
		/// The designer wires the quantity cells here, and the call only forwards to SubReportBase.
		/// </summary>
		protected override void FormatCellQuantity(object sender, CancelEventArgs e)
		{
			base.FormatCellQuantity(sender, e);
		}

		protected override void FormatCellRate(object sender, CancelEventArgs e)
		{
			base.FormatCellRate(sender, e);
		}

		protected override void FormatCellTotal(object sender, CancelEventArgs e)
		{
			base.FormatCellTotal(sender, e);
		}

		protected override void FormatCellPercentage(object sender, CancelEventArgs e)
		{
			base.FormatCellPercentage(sender, e);
		}

		private void ItemRowBeforePrint(object sender, CancelEventArgs e)
		{
			if (!(sender is XRTableRow row)) return;

			// Runs for each printed item row, applying the shared row styling from
			// XrTableRowFormatter.
			XrTableRowFormatter.ApplyStyleInformation(row);
		}
	}
}
