/*
 * Splits a lump sum equally across every entry in the context's item map. Each item's quoted total
 * is either replaced or added to, depending on ReplaceTotals.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public sealed class EvenlyProportionDistributeLumpSumValueStrategy : IDistributeLumpSumValueStrategy
{
    public void Distribute(IDistributeLumpSumValueContext context)
    {
        if (context.SubcontractorItemDetailsById.IsNullOrEmpty()) return;

        // The divisor counts every entry, including null ones that the loop skips. Example: 900
        // over three items gives 300 each.
        var totalDistribution = context.LumpSumValue / (decimal)context.SubcontractorItemDetailsById.Count;

        foreach (var itemId in context.SubcontractorItemDetailsById.Keys.ToArray())
        {
            if (!context.SubcontractorItemDetailsById.TryGetValue(itemId, out var model) || model is null) continue;

            var existingValue = model.QuotedTotal.GetValueOrDefault();
            model.QuotedTotal = context.ReplaceTotals
                ? totalDistribution
                : existingValue + totalDistribution;
        }
    }

    public DistributeLumpSumMethods DistributeMethod => DistributeLumpSumMethods.EvenlyProportion;
}
