/*
 * A named total broken down by resource type. Values are added or removed as maps of nullable
 * values per type, and IsPercentageOf relates the pool's total to an overall figure.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Enums;

    public interface ISpreadPool
    {
        string Name { get; }

        decimal Total { get; }

        IReadOnlyDictionary<ResourceType, decimal> ResourceTypeTotals { get;  }

        void AddResourceTypeValueToPool(IDictionary<ResourceType, decimal?> typeValues);

        void RemoveResourceTypeValueFromPool(IDictionary<ResourceType, decimal?> typeValues);

        decimal IsPercentageOf(decimal overallTotal);
    }
}
