/*
 * Splits a lump sum across items in proportion to each item's quoted quantity. Each quoted total
 * is either replaced or added to, depending on ReplaceTotals.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public sealed class QuantityProportionDistributeLumpSumValueStrategy : IDistributeLumpSumValueStrategy
{
    public void Distribute(IDistributeLumpSumValueContext context)
    {
        if (context.SubcontractorItemDetailsById.IsNullOrEmpty()) return;

        var totalQuantity = context.SubcontractorItemDetailsById.Values.SumNonNullValues(i => i?.QuotedQuantity.GetValueOrDefault());
        // A zero or missing total would make the division below impossible, so the user is warned
        // and no item changes.
        if (totalQuantity.IsNullOrZero())
        {
            Alert.OfWarning("Distribution Failed", "Unable to divide by zero.");
            return;
        }

        // This is the amount per unit of quantity. Example: 1000 spread over quantities 2 and 8
        // gives 100 per unit, so the items receive 200 and 800.
        var quantityMultiplier = context.LumpSumValue / totalQuantity!.Value;
        foreach (var itemId in context.SubcontractorItemDetailsById.Keys.ToArray())
        {
            if (!context.SubcontractorItemDetailsById.TryGetValue(itemId, out var model) || model is null) continue;

            var existingValue = model.QuotedTotal.GetValueOrDefault();
            model.QuotedTotal = context.ReplaceTotals
                ? quantityMultiplier * model.QuotedQuantity
                : existingValue + quantityMultiplier * model.QuotedQuantity;
        }
    }

    public DistributeLumpSumMethods DistributeMethod => DistributeLumpSumMethods.QuantityProportion;
}
