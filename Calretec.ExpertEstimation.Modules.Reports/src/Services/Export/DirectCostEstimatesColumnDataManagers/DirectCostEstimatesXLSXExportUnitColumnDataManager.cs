/*
 * Fills the "Unit" column of the direct cost estimates XLSX export, writing one cell per call into
 * the row the caller passes. Each row type takes plain unit text from its own model: the Unit of a
 * schedule item, the ResourceUnit of a cost estimate line, and the Unit of unit summary and
 * resource summary entries. Header rows write the literal "Unit". Section headings and exploded
 * matrix item or group resource markers write formatted empty cells. Formatting comes from the
 * shared export context, or from the caller for cost estimate lines, and unlike the Total column
 * no number format is ever applied.
 */
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using DevExpress.Export.Xl;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
  public class DirectCostEstimatesXLSXExportUnitColumnDataManager : ColumnDataManagerBase,
    IDirectCostEstimatesExcelExportColumnDataManager
  {
    /// <summary>
    /// Identifies this manager as the one filling the Unit column of the
    /// DirectCostEstimatesXLSXColumn enum.
    /// </summary>
    public DirectCostEstimatesXLSXColumn Order => DirectCostEstimatesXLSXColumn.Unit;

    public void CreateColumn(IXlSheet sheet, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var column = sheet.CreateColumn();
      // A narrow width of 4.71 characters, against 12.57 for the Total column.
      column.WidthInCharacters = 4.71f;
    }

    public void CreateColumnHeader(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();
      cell.Value = "Unit";
      cell.ApplyFormatting(context.HeadingCellFormatting);
    }

    public void ExportScheduleItemValue(IXlRow row, CostScheduleItemReportModel scheduleItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      // The schedule item's unit is written exactly as given, with no conversion or rounding.
      cell.Value = scheduleItem.Unit;

      cell.ApplyFormatting(context.ScheduleItemFormatting);
    }

    public void ExportCostEstimateLine(IXlRow row, CostEstimateLineReportModel costEstimateLine,
      XlCellFormatting costEstimateLineFormat, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      // Lines show the unit of their resource rather than the unit of the schedule item they
      // belong to.
      cell.Value = costEstimateLine.ResourceUnit;
      cell.ApplyFormatting(costEstimateLineFormat);
    }

    /// <summary>
    /// Exploded matrix item and group resource markers leave this column empty but still apply the
    /// marker formatting, so the row's styling carries through every column.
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
    /// Section headings of the unit and resource summaries get an empty cell in schedule item
    /// style.
    /// </summary>
    public void CreateUnitSummarySectionHeading(IXlRow row, DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.ScheduleItemFormatting);
    }

    /// <summary>
    /// The unit summary header repeats the "Unit" heading in heading style.
    /// </summary>
    public void CreateUnitSummaryHeader(IXlRow row, CostScheduleItemReportModel scheduleItem,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.HeadingCellFormatting);

      cell.Value = "Unit";
    }

    /// <summary>
    /// Each unit summary row shows its own unit in cost estimate line style.
    /// </summary>
    public void ExportUnitSummaryValue(IXlRow row, UnitSummaryReportModel unit,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.CostEstimateLineFormatting);
      cell.Value = unit.Unit;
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

      cell.Value = "Unit";
    }

    /// <summary>
    /// Resource summary rows show the resource's unit as text; unlike the Total column, there is no
    /// null check or number format here.
    /// </summary>
    public void ExportResourceSummaryValue(IXlRow row, ResourceListItemModel resource,
      DirectCostEstimatesReportXLSXExportContext context)
    {
      using var cell = row.CreateCell();

      cell.ApplyFormatting(context.CostEstimateLineFormatting);

      cell.Value = resource.Unit;
    }
  }
}
