/*
 * Builds three boolean flags from a string-keyed metadata dictionary. The keys "IsProvisionalSum",
 * "IsContributing" and "IsRateOnly" are all checked before any flag is set, so a missing key
 * throws InvalidOperationException and no flag is assigned.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Metadata
{
    public class SpreadCalculatorTaxGeneratorStrategyMetadata
    {
        public SpreadCalculatorTaxGeneratorStrategyMetadata(IDictionary<string, object> metadata)
        {
            if (!metadata.TryGetValue("IsProvisionalSum", out var isProvisionalSum))
            {
                throw new InvalidOperationException(
                    $"{nameof(SpreadCalculatorTaxGeneratorStrategyMetadata)} does not contain a value for {nameof(IsProvisionalSum)}");
            }

            if (!metadata.TryGetValue("IsContributing", out var isContributing))
            {
                throw new InvalidOperationException(
                    $"{nameof(SpreadCalculatorTaxGeneratorStrategyMetadata)} does not contain a value for IsContributing");
            }

            if (!metadata.TryGetValue("IsRateOnly", out var isRateOnly))
            {
                throw new InvalidOperationException(
                    $"{nameof(SpreadCalculatorTaxGeneratorStrategyMetadata)} does not contain a value for IsRateOnly");
            }

            // Each value must be a boxed bool for these casts to succeed; the keys
            // "IsContributing" and "IsRateOnly" feed the properties whose names end in Item.
            IsProvisionalSum = (bool) isProvisionalSum;
            IsContributingItem = (bool) isContributing;
            IsRateOnlyItem = (bool) isRateOnly;
        }

        public bool IsProvisionalSum { get; set; }
        public bool IsContributingItem { get; set; }
        public bool IsRateOnlyItem { get; set; }
    }
}
