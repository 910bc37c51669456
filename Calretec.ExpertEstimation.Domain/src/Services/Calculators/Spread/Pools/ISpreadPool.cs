/*
 * Defines the base pool: a name, a decimal Total and non-nullable per-ResourceType totals exposed
 * read-only. The totals change only through the add and remove methods, which take nullable
 * per-ResourceType values.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public interface ISpreadPool
    {
        string Name { get; }
        decimal Total { get; }
        IReadOnlyDictionary<ResourceType, decimal> ResourceTypeTotals { get; }

        void AddResourceTypeValueToPool(IDictionary<ResourceType, decimal?> typeValues);
        void RemoveResourceTypeValueFromPool(IDictionary<ResourceType, decimal?> typeValues);
    }
}
