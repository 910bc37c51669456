/*
 * Holds the shared algorithm for strategies that weight a lump sum by one chosen subcontractor's
 * per-item values. Subclasses supply those values through GetWorkingValues and name their method.
 * Distribute finds the selected subcontractor among the context's information contexts and warns
 * if it is missing. It then gives each item its share of the lump sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public abstract class SubcontractorProportionDistributionLumpSumValueBase : IDistributeLumpSumValueStrategy
{
    protected abstract Dictionary<Guid, decimal?> GetWorkingValues(IDistributeLumpSumValueSubcontractorInformationContext selectedSubcontractor, IDistributeLumpSumValueContext context);

    public void Distribute(IDistributeLumpSumValueContext context)
    {
        if (context.SubcontractorItemDetailsById.IsNullOrEmpty()) return;

        var selectedSubcontractor = context.SubcontractorInformationContexts.SingleOrDefault(s => context.SelectedSubcontractorId == s.SubcontractorId);
        if (selectedSubcontractor is null)
        {
            Alert.OfWarning("Distribution Failed", "There was no valid subcontractor selected.");
            return;
        }

        var workingValues = GetWorkingValues(selectedSubcontractor, context);
        // Nothing changes when there are no working values, or when every working value is null.
        if (workingValues.IsNullOrEmpty() || !workingValues.Values.Any(i => i.IsNotNull())) return;

        var totalValue = workingValues.Values.SumNonNullValues(i => i.Value);
        foreach (var itemId in context.SubcontractorItemDetailsById.Keys.ToArray())
        {
            if (!context.SubcontractorItemDetailsById.TryGetValue(itemId, out var model) || model is null) continue;
            // Items with no working value keep their quoted total unchanged.
            if (!workingValues.TryGetValue(itemId, out var value)) continue;

            // An item's share is its value divided by the total, and a null value gives a zero
            // share. Example: values 30 and 70 split 500 into 150 and 350. A zero total falls back
            // to an equal share for each item in the map.
            var valueMultiplier = totalValue != decimal.Zero ? (value / totalValue).GetValueOrDefault() : decimal.One / context.SubcontractorItemDetailsById.Count;
            var existingValue = model.QuotedTotal.GetValueOrDefault();

            model.QuotedTotal = context.ReplaceTotals
                ? valueMultiplier * context.LumpSumValue
                : existingValue + valueMultiplier * context.LumpSumValue;
        }
    }

    public abstract DistributeLumpSumMethods DistributeMethod { get; }
}
