/*
 * Produces the "Other" cost column of the direct cost estimates XLSX export. The exporter calls
 * each method for a row of the matching kind, and each call appends exactly one cell, which keeps
 * this column in step with the cells that other column managers write into the same row. Only
 * schedule item rows and cost estimate lines carry a value: the "Other" total, shown with the
 * report's total rounding. Exploded matrix item and group resource bands get an empty styled cell,
 * and the unit and resource summary rows get a styled cell with no value.
 */
#nullable enable
using DevExpress.Export.Xl;


namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers;

using Interfaces;
using Models.ReportModels.CostEstimate;
using Models.ReportModels.GroupResource;
using Enums;


public class DirectCostEstimatesXLSXExportOtherColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
{
	/// <summary>
	/// Ties this manager to the Other entry of the column enum, exposed under the name Order.
	/// </summary>
	public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Other;

	public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlColumn format = sheet.CreateColumn();
		// The using disposes the column when the method ends, so the width has to be set before
		// then; 8.71 characters matches the Plant column.
		format.WidthInCharacters = 8.71f;
	}

	public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.Value = "Other";
		format.ApplyFormatting(context.HeadingCellFormatting);
	}

	public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell xlCell = row.CreateCell();
		// Only the first entry of CostScheduleItemTotals is read, so that list must hold at least
		// one entry or the index throws.
		xlCell.Value = GetTotalVariantValue(scheduleItem.CostScheduleItemTotals[0].OtherTotal, context);
		xlCell.ApplyFormatting(context.ScheduleItemFormatting);
		// When the value is not numeric, the cell keeps whatever number format
		// ScheduleItemFormatting gave it.
		if (xlCell.Value.IsNumeric)
		{
			// This is set after ApplyFormatting so it replaces the shared style's number format.
			// With ReportTotal = 2 the format is "#,0.00" and 1234.5 shows as 1,234.50, while a
			// negative ReportTotal would make new string throw.
			xlCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
		}
	}

	public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell xlCell = row.CreateCell();
		xlCell.Value = GetTotalVariantValue(costEstimateLine.OtherTotal, context);
		// The caller passes in the format instead of it coming from the context, so the caller
		// chooses each line's style, and the number format below is layered on top of it.
		xlCell.ApplyFormatting(costEstimateLineFormat);
		if (xlCell.Value.IsNumeric)
		{
			xlCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
		}
	}

	public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		// An empty cell is still created so that the matrix item band styling covers this column
		// and later cells in the row stay under their headers.
		format.Value = XlVariantValue.Empty;
		format.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
	}

	public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.Value = XlVariantValue.Empty;
		format.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
	}

	public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.Value = XlVariantValue.Empty;
		format.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
	}

	public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.Value = XlVariantValue.Empty;
		format.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
	}

	public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		// Section heading rows get only the schedule item style here, with no text in this column.
		format.ApplyFormatting(context.ScheduleItemFormatting);
	}

	public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.ApplyFormatting(context.HeadingCellFormatting);
	}

	public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.ApplyFormatting(context.CostEstimateLineFormatting);
	}

	public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.ApplyFormatting(context.ScheduleItemFormatting);
	}

	public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.ApplyFormatting(context.HeadingCellFormatting);
	}

	public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.ApplyFormatting(context.CostEstimateLineFormatting);
	}
}
