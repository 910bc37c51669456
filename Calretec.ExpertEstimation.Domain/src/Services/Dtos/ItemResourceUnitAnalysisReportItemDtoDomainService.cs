/*
 * Turns each cost schedule item into a report row that copies its identifying fields, quantity and
 * unit, and attaches per-unit resource totals looked up by item id. Only Contributing items with
 * an entry in the usage dictionary get totals; every other row gets a new empty dictionary.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Maps schedule items to report rows with per-unit resource totals.
    /// </summary>
    public class ItemResourceUnitAnalysisReportItemDtoDomainService : DomainService, IItemResourceUnitAnalysisReportItemDtoDomainService
    {
        /// <summary>
        /// Rows keep the input order. A null usageByItemId fails only once a Contributing item is
        /// reached, because the type check short-circuits first.
        /// </summary>
        public IEnumerable<ItemResourceUnitAnalysisReportItemDto> MapItems
        (
            IEnumerable<ICostScheduleItem> entities,
            IDictionary<Guid, ResourceUsage> usageByItemId
        )
        {
            // ToArray builds the rows once, so enumerating the result again does not rebuild rows
            // or repeat the lookups.
            return entities.Select
            (
                item => new ItemResourceUnitAnalysisReportItemDto
                {
                    Id = item.Id,
                    LineNumber = item.LineNumber,
                    ItemNumber = item.ItemNumber,
                    Description = item.Description,
                    Quantity = item.Quantity,
                    Unit = item.Unit,
                    UnitTotals = item.ItemType == CostScheduleItemType.Contributing && usageByItemId.ContainsKey(item.Id)
                        ? usageByItemId[item.Id].UnitQuantities
                        : new Dictionary<string, decimal>()
                }
            ).ToArray();
        }
    }
}
