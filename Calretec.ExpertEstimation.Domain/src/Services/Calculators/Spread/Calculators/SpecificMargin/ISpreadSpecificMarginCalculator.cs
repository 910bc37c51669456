/*
 * Looks up items that carry extra or override margin, in two pairs of methods. The Resolve methods
 * return per-item maps keyed by Guid, holding nullable decimal values per ResourceType. The GetIds
 * methods return only item ids, filtered by an ApplyMarginToItemType.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpecificMargin
{
    public interface ISpreadSpecificMarginCalculator
    {
        IDictionary<Guid, Dictionary<ResourceType, decimal?>> ResolveValidItemsWithExtraMarginAppliedToItem(ISpreadCalculatorContext context);
        IDictionary<Guid, Dictionary<ResourceType, decimal?>> ResolveValidItemsWithOverrideMarginAppliedToItem(ISpreadCalculatorContext context);
        IEnumerable<Guid> GetIdsForItemsWithExtraMargin(ISpreadCalculatorContext context, ApplyMarginToItemType applyMarginToItemType);
        IEnumerable<Guid> GetIdsForItemsWithOverrideMargin(ISpreadCalculatorContext context, ApplyMarginToItemType applyMarginToItemType);
    }
}
