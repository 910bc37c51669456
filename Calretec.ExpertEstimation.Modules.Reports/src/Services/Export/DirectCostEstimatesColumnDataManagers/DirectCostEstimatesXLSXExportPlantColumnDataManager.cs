/*
 * Produces the "Plant" cost column of the direct cost estimates XLSX export, using the same cell
 * pattern as the Other column. Each call appends one cell: it is filled with the plant total at
 * the report's total rounding on schedule item and cost estimate line rows, and left empty but
 * styled on band and summary rows. CreateCell appends at the next position, so each method must
 * keep creating exactly one cell, or every later column in that row would shift out from under its
 * header.
 */
using DevExpress.Export.Xl;


namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers;

using Interfaces;
using Models.ReportModels.CostEstimate;
using Models.ReportModels.GroupResource;
using Enums;


public class DirectCostEstimatesXLSXExportPlantColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
{
	public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Plant;

	public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlColumn format = sheet.CreateColumn();
		// Same width as the Other column; it must be set before the using block disposes the
		// column.
		format.WidthInCharacters = 8.71f;
	}

	public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
		format.Value = "Plant";
		format.ApplyFormatting(context.HeadingCellFormatting);
	}

	public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell xlCell = row.CreateCell();
		// PlantTotal is read from the first totals entry only, so an empty CostScheduleItemTotals
		// list makes this index throw.
		xlCell.Value = GetTotalVariantValue(scheduleItem.CostScheduleItemTotals[0].PlantTotal, context);
		xlCell.ApplyFormatting(context.ScheduleItemFormatting);
		if (xlCell.Value.IsNumeric)
		{
			// This is applied after the shared style so it takes precedence over that style's
			// number format. With ReportTotal = 3 the format is "#,0.000" and 9876.5 displays as
			// 9,876.500.
			xlCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
		}
	}

	public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell xlCell = row.CreateCell();
		// The line's plant total goes through the same base helper and rounding as the schedule
		// item value, so both kinds of row format alike.
		xlCell.Value = GetTotalVariantValue(costEstimateLine.PlantTotal, context);
		xlCell.ApplyFormatting(costEstimateLineFormat);
		if (xlCell.Value.IsNumeric)
		{
			xlCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
		}
	}

	public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		using IXlCell format = row.CreateCell();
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
		// Group resource bands use GroupResourceOpenCloseFormatting instead of the matrix item
		// style, and the empty value leaves the band blank in this column.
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
		// Summary rows have no plant figure, so only the line style is applied, which keeps the
		// row's styling continuous across this column.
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
