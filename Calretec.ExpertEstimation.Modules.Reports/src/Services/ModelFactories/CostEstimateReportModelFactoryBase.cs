/*
 * Provides report model factories with a shared helper that builds a per-unit dictionary from unit
 * quantities, optionally passing each value through a quantity factor.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public abstract class CostEstimateReportModelFactoryBase
    {
        protected static Dictionary<string, decimal> GetUnitTotals(Dictionary<string, decimal> unitQuantities, decimal? quantityFactor = null)
        {
            // A null input yields an empty dictionary rather than null.
            if (unitQuantities is null)
                return [];

            // Even here a new dictionary is returned, so callers may modify it without touching
            // the input.
            if (quantityFactor is null or 1)
                return new(unitQuantities);   // Optimization: skip redundant Factor operations

            // Keys are kept unchanged; each value goes through Factor.
            return unitQuantities
                .ToDictionaryWithCapacity(
                    k => k.Key,
                    v => v.Value.Factor(quantityFactor.Value)
                );
        }
    }
}
