namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Enums;

    public interface ISpecificAllocationsPool : ISpreadPool
    {
        /// <summary>
        /// Keyed by allocated item id, then by resource type; a null total is allowed for a type.
        /// </summary>
        IReadOnlyDictionary<Guid, IDictionary<ResourceType, decimal?>> AllocatedResourceTypeTotalsById { get; }

        /// <summary>
        /// Contains added resource units split by resource type (e.g. labour, materials) 
        /// </summary>
        IReadOnlyDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> AllocatedResourceTypeUnitTotalsById { get; }

        /// <summary>
        /// Adds an item's totals to the pool under that item's id.
        /// </summary>
        void AddItemResourceTypeTotals(Guid allocatedItemId, IDictionary<ResourceType, decimal?> allocatedResourceTypeTotals);

        /// <summary>
        /// Adds units of a given item 
        /// </summary>
        void AddItemUnitTotalsByResourceType(Guid allocatedItemId, IDictionary<ResourceType, IDictionary<string, decimal>> allocatedUnitsByResourceType);
    }
}
