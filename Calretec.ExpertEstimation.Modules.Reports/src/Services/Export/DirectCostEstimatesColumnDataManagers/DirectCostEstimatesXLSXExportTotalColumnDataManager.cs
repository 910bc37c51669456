/*
 * Fills the "Total" column of the direct cost estimates XLSX export through the DevExpress Xl
 * export API. Each method gets the row being written and the shared export context, and appends
 * exactly one cell to that row, so this column keeps its place beside the other columns.
 * Formatting comes from the context, or from the caller for cost estimate lines. Money values go
 * through GetTotalVariantValue. When the result is numeric, the cell gets a thousands-separated
 * number format whose decimal places come from the report total rounding option. Header rows write
 * the text "Total", and markers and section headings get formatted empty cells.
 */
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using DevExpress.Export.Xl;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
  public class DirectCostEstimatesXLSXExportTotalColumnDataManager : ColumnDataManagerBase,
    IDirectCostEstimatesExcelExportColumnDataManager
  {
    /// <summary>
    /// Names the column this manager fills through the DirectCostEstimatesXLSXColumn enum; the Unit
    /// manager returns Unit here.
    /// </summary>
    public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Total;

    public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var column = sheet.CreateColumn();
      // Width is measured in characters rather than pixels; 12.57 is wider than the 4.71 used for
      // the Unit column.
      column.WidthInCharacters = 12.57f;
    }

    public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();
      cell.Value = "Total";
      cell.ApplyFormatting(context.HeadingCellFormatting);
    }

    /// <summary>
    /// Rate-only items show the text "Rate Only" instead of a number. Otherwise EstimatedTotal is
    /// read from the first entry of CostScheduleItemTotals, so that list must hold at least one
    /// entry for every item that is not rate-only.
    /// </summary>
    public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.Value = scheduleItem.IsRateOnly
        ? "Rate Only"
        : GetTotalVariantValue(scheduleItem.CostScheduleItemTotals[0].EstimatedTotal, context);

      cell.ApplyFormatting(context.ScheduleItemFormatting);

      // Only numeric values get the number format, so the "Rate Only" text is left alone. With
      // ReportTotal at 2 the format is "#,0.00", which shows 1234.5 as 1,234.50.
      if (cell.Value.IsNumeric)
        cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
    }

    /// <summary>
    /// Works like the schedule item total, but the caller supplies the formatting, so it can differ
    /// from line to line, and there is no rate-only case.
    /// </summary>
    public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine,
      XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.Value = GetTotalVariantValue(costEstimateLine.Total, context);
      cell.ApplyFormatting(costEstimateLineFormat);

      if (cell.Value.IsNumeric)
        cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
    }

    /// <summary>
    /// Each of the four exploded marker methods writes an empty cell styled with the matrix item or
    /// group resource open/close formatting, so the marker row's style carries across this column
    /// too.
    /// </summary>
    public void CreateExplodedMatrixItemOpening(IXlRow row, MatrixItemReportModel matrixItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.Value = XlVariantValue.Empty;

      cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
    }

    public void CreateExplodedMatrixItemClosing(IXlRow row, MatrixItemReportModel matrixItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.Value = XlVariantValue.Empty;

      cell.ApplyFormatting(context.MatrixItemOpenCloseFormatting);
    }

    public void CreateExplodedGroupResourceOpening(IXlRow row, GroupResourceReportModel groupResource,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.Value = XlVariantValue.Empty;

      cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
    }

    public void CreateExplodedGroupResourceClosing(IXlRow row, GroupResourceReportModel groupResource,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.Value = XlVariantValue.Empty;

      cell.ApplyFormatting(context.GroupResourceOpenCloseFormatting);
    }

    /// <summary>
    /// Summary section headings and the unit summary header and rows set no value here, only
    /// formatting, so the Total column stays blank in the unit summary.
    /// </summary>
    public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.ScheduleItemFormatting);
    }

    public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.HeadingCellFormatting);
    }

    public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.CostEstimateLineFormatting);
    }

    public void CreateResourceSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.ScheduleItemFormatting);
    }

    public void CreateResourceSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.HeadingCellFormatting);

      cell.Value = "Total";
    }

    /// <summary>
    /// Resource summary rows show the resource total when one is present, using the same
    /// rounding-driven format as schedule item and line totals.
    /// </summary>
    public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      // A null Total leaves the cell without a value, so the IsNumeric check below fails and no
      // number format is added.
      if (resource.Total.HasValue)
        cell.Value = GetTotalVariantValue(resource.Total.Value, context);

      cell.ApplyFormatting(context.CostEstimateLineFormatting);

      if (cell.Value.IsNumeric)
        cell.Formatting.NumberFormat = "#,0." + new string('0', context.OptionsViewModel.DisplayRoundings.ReportTotal);
    }
  }
}
