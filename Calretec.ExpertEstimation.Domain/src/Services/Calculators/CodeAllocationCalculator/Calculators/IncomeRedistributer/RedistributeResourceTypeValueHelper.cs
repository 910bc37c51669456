/*
 * Moves the amounts of one resource-type dictionary away from types whose entry in a second, base
 * dictionary is zero. It spreads the moved total over the types the base does carry, in proportion
 * to their current amounts. Both dictionaries come from selector functions applied to the
 * redistribution context. The first one is changed in place, so the caller sees the result through
 * whatever dictionary that selector returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.Constants.CommonConstants;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public class RedistributeResourceTypeValueHelper : IRedistributeResourceTypeValueHelper, IAmACodeAllocationCalculatorDependency
    {
        public void RedistributeResourceTypeValue(IIncomeRedistributionCalculatorContext redistributionContext,
            Func<IIncomeRedistributionCalculatorContext, Dictionary<ResourceType, decimal>> toRedistribute,
            Func<IIncomeRedistributionCalculatorContext, Dictionary<ResourceType, decimal>> redistributionBase)
        {
            var elementToRedistribute = toRedistribute.Invoke(redistributionContext);

            var elementRedistributionBase = redistributionBase.Invoke(redistributionContext);

            elementToRedistribute.PopulateResourceTypeDictionary();

            elementRedistributionBase.PopulateResourceTypeDictionary();

            // Only types with a non-zero base value may receive money; every other type in the
            // first dictionary is a source.
            var resourceTypesThatAreNotZero = GenerateResourceTypesThatAreNotZero(elementRedistributionBase);

            var typesNeedingReallocation = GenerateTypesNeedingReallocation(elementToRedistribute, resourceTypesThatAreNotZero);

            if (typesNeedingReallocation.IsNullOrEmpty())
            {
                return;
            }

            // There is nothing to move when no source exists or the sources sum to zero, and in
            // both cases the dictionary keeps its values.
            var totalAmountNeedingReAllocation = typesNeedingReallocation.Sum(r => r.Value);

            if (totalAmountNeedingReAllocation.IsNullOrZero())
            {
                return;
            }

            // Shares are computed only over the receiving types. For example, take base A:5, B:5,
            // C:0 and amounts A:30, B:10, C:20. C is the source with 20, and if the shares are
            // 0.75 and 0.25, A gains 15, B gains 5 and C drops to 0.
            var elementToDistributeProportionsOfTotal = elementToRedistribute
                .Where(r => resourceTypesThatAreNotZero.Contains(r.Key))
                .ToDictionaryWithCapacity(k => k.Key, v => (decimal?) v.Value)
                .CalculateResourceTypeProportionsOfTotal();

            // A source is zeroed only when it is a non-group type; other source keys keep their
            // value.
            foreach (var typeNeedingReallocation in typesNeedingReallocation
                .Where(t => NonGroupResourceTypes.Contains(t.Key)))
            {
                elementToRedistribute[typeNeedingReallocation.Key] -= typeNeedingReallocation.Value.GetValueOrDefault();
            }

            // Each receiving type gets its share times the full source total, added onto its
            // existing amount.
            foreach (var redistributedValue in elementToDistributeProportionsOfTotal
                .ToDictionaryWithCapacity(k => k.Key, v => v.Value * totalAmountNeedingReAllocation))
            {
                elementToRedistribute[redistributedValue.Key] += redistributedValue.Value.GetValueOrDefault();
            }
        }

        private static HashSet<ResourceType> GenerateResourceTypesThatAreNotZero(Dictionary<ResourceType, decimal> elementRedistributionBase)
        {
            return elementRedistributionBase
                .Where(r => !r.Value.IsZero())
                .Select(r => r.Key)
                .ToHashSet();
        }

        private static Dictionary<ResourceType, decimal?> GenerateTypesNeedingReallocation(Dictionary<ResourceType, decimal> elementToRedistribute,
            HashSet<ResourceType> resourceTypesThatAreNotZero)
        {
            return elementToRedistribute
                .Where(r => !resourceTypesThatAreNotZero.Contains(r.Key))
                .ToDictionaryWithCapacity(k => k.Key, v => (decimal?) v.Value);
        }
    }
}
