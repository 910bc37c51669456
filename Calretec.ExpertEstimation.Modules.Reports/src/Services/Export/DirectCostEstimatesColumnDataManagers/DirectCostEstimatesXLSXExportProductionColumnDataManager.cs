/*
 * Supplies the production column of the direct cost estimates XLSX export. It answers the same
 * per-row calls as the Other and Plant managers, but each call is gated on the calculation mode
 * read from the context. Every method, from CreateColumn through the summary rows, repeats the
 * same Production check, so the column width, the header and each row's cell appear or vanish
 * together. For that reason SpecificCalculationModel must stay unchanged for the whole export, or
 * cells would land under the wrong headers. In Production mode only cost estimate lines carry a
 * number: the line's production quantity at the report's quantity rounding.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers;

using Interfaces;
using Models.ReportModels.CostEstimate;
using Models.ReportModels.GroupResource;
using Enums;


/// <summary>
/// Writes the "Production" column only when the calculation mode is Production. In every
/// other mode each method writes no cell at all, so the column is absent from every row.
/// </summary>
public class DirectCostEstimatesXLSXExportProductionColumnDataManager : ColumnDataManagerBase, IDirectCostEstimatesExcelExportColumnDataManager
{
	public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Production;

	public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
	{
		// Skipping the column definition here keeps the widths of later columns matched to their
		// cells when no production cells are written.
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlColumn format = sheet.CreateColumn();
			// This column is narrower than the 8.71-character cost columns.
			format.WidthInCharacters = 7.43f;
		}
	}

	public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.Value = "Production";
			format.ApplyFormatting(context.HeadingCellFormatting);
		}
	}

	public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			// Schedule item rows carry no production figure, so an empty text value is written
			// only to hold the position and the schedule item style.
			format.Value = string.Empty;
			format.ApplyFormatting(context.ScheduleItemFormatting);
		}
	}

	public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine, XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell xlCell = row.CreateCell();
			// Unlike the cost columns, this uses the quantity helper and the quantity rounding
			// rather than the total ones.
			xlCell.Value = GetQuantityVariantValue(costEstimateLine.Production, context);
			xlCell.ApplyFormatting(costEstimateLineFormat);
			if (xlCell.Value.IsNumeric)
			{
				// With ReportQuantity = 2 the format is "#,0.00", so a production of 12.5 displays
				// as 12.50. It is set after ApplyFormatting so the line format's own number format
				// does not replace it.
				xlCell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportQuantity);
			}
		}
	}

	public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.Value = XlVariantValue.Empty;
			// This is an empty placeholder in the matrix item opening band, so the row stays
			// aligned whenever the column exists.
			format.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
		}
	}

	public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.Value = XlVariantValue.Empty;
			format.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
		}
	}

	public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.Value = XlVariantValue.Empty;
			format.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
		}
	}

	public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.Value = XlVariantValue.Empty;
			format.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
		}
	}

	public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			// The cell is styled but given no value. It is skipped together with the rest of the
			// column outside Production.
			format.ApplyFormatting(context.ScheduleItemFormatting);
		}
	}

	public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			// The unit summary header gets a styled blank cell, because this column has no heading
			// text in that section.
			format.ApplyFormatting(context.HeadingCellFormatting);
		}
	}

	public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.ApplyFormatting(context.CostEstimateLineFormatting);
		}
	}

	public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.ApplyFormatting(context.ScheduleItemFormatting);
		}
	}

	public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			format.ApplyFormatting(context.HeadingCellFormatting);
		}
	}

	public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource, DirectCostEstimatesReportXLSXExportContext context)
	{
		if (context.SpecificCalculationModel == CostEstimateCalculationMode.Production)
		{
			using IXlCell format = row.CreateCell();
			// Resource summary rows have no production value, so the cell gets the line style and
			// is left empty.
			format.ApplyFormatting(context.CostEstimateLineFormatting);
		}
	}
}
