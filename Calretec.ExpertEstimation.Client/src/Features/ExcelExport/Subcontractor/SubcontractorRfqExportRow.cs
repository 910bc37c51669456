/*
 * Flattens one cost schedule item into a row for the subcontractor RFQ workbook. Data rows carry
 * the item's id, quantity and unit. Heading rows, which stand for ancestor items, carry only the
 * line number, item number and description.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;

/// <summary>
/// A plain row produced by <see cref="SubcontractorRfqExporter.GetExportRowsForSubcontractor"/>,
/// ready to be written to the RFQ workbook.
/// </summary>
public class SubcontractorRfqExportRow
{
    public Guid CostScheduleItemId { get; set; }
    public int LineNumber { get; set; }
    public string? ItemNumber { get; set; }
    public string? Description { get; set; }
    public decimal? Quantity { get; set; }
    public string? Unit { get; set; }
    public bool IsHeadingRow { get; set; }

    public SubcontractorRfqExportRow(ICostScheduleItemDataModel directCostScheduleItem, bool isHeadingRow = false)
    {
        ItemNumber = directCostScheduleItem.ItemNumber;
        LineNumber = directCostScheduleItem.LineNumber;
        Description = directCostScheduleItem.Description;
        IsHeadingRow = isHeadingRow;

        // Heading rows stop here, so CostScheduleItemId stays Guid.Empty and Quantity and Unit
        // stay null. The exporter therefore writes them with no quantity. The importer drops rows
        // whose quantity column is blank.
        if (isHeadingRow)
            return;

        CostScheduleItemId = directCostScheduleItem.Id;
        Unit = directCostScheduleItem.Unit;
        Quantity = directCostScheduleItem.Quantity;
    }
}
