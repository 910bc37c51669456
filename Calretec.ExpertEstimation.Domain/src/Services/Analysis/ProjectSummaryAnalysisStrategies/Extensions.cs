/*
 * Provides helpers that summary generators use to total a parent item from its children, fill in
 * its percentage fields from the context totals, and register items by id.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public static class Extensions
    {
        public static void CombineTotals(this SummaryItemDto summaryItem, IReadOnlyCollection<SummaryItemDto> items)
        {
            // Each field is overwritten with the sum rather than added to, so an empty collection
            // sets all six fields to zero.
            summaryItem.Total = items.Sum(i => i.Total);
            summaryItem.Labour = items.Sum(i => i.Labour);
            summaryItem.Material = items.Sum(i => i.Material);
            summaryItem.Plant = items.Sum(i => i.Plant);
            summaryItem.Subcontract = items.Sum(i => i.Subcontract);
            summaryItem.Other = items.Sum(i => i.Other);
        }

        public static void SetPercentages(this SummaryItemDto item, AnalysisContext context)
        {
            // All three percentages are based on the item's Total against the totals fixed in the
            // AnalysisContext constructor.
            item.PercentageOfTotalCost = item.Total.AsPercentageOf(context.TotalCost);
            item.PercentageOfDirectCost = item.Total.AsPercentageOf(context.DirectTotal);
            item.PercentageOfContractValue = item.Total.AsPercentageOf(context.ContractValue);
        }

        public static void AddItems(this IDictionary<int, SummaryItemDto> dictionary, IEnumerable<SummaryItemDto> items)
        {
            // Items are stored by Id, so a later item with the same Id replaces the earlier one.
            items.ForEach(i => dictionary[i.Id] = i);
        }
    }
}
