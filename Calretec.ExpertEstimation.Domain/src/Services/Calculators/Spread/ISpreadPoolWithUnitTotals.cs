namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Enums;

    public interface ISpreadPoolWithUnitTotals
    {
        /// <summary>
        /// Holds the totals captured by SetInitialPoolResourceTypeTotals; call that method first so
        /// later additions are not counted in them.
        /// </summary>
        IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotals { get; }

        /// <summary>
        /// Contains added resource units split by resource type (e.g. labour, materials) 
        /// </summary>
        IReadOnlyDictionary<ResourceType, IDictionary<string, decimal>> PoolUnitsPerResourceType { get; set; }

        /// <summary>
        /// Pool units keyed by unit name.
        /// </summary>
        IReadOnlyDictionary<string, decimal> PoolUnits { get; }

        void SetInitialPoolResourceTypeTotals();

        decimal InitialTotalValue { get; }
    }
}
