using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    /// <summary>
    /// The amounts spread onto the selected direct cost lines from one kind of allocating item
    /// (overhead items or hidden direct items), per resource type.
    /// </summary>
    public class AllocationItemSummaryViewModel : PropertyChangedBaseEx, IAllocationItemSummaryViewModel
    {
        private IDictionary<ResourceType, decimal?> _allocatedTotalByResourceType = new Dictionary<ResourceType, decimal?>();
        private decimal? _allocatedPercentage;

        public AllocationItemSummaryViewModel(SpreadAllocationType allocationType)
        {
            AllocationType = allocationType;
        }

        public SpreadAllocationType AllocationType { get; }

        /// <summary>
        /// The allocated total as a percentage of the selected lines' estimated total.
        /// </summary>
        public decimal? AllocatedPercentage => _allocatedPercentage;

        /// <summary>
        /// Null when no resource type has a value; otherwise nulls count as 0.
        /// </summary>
        public decimal? AllocatedTotal => _allocatedTotalByResourceType.Values.Any(v => v.HasValue)
            ? _allocatedTotalByResourceType.Values.Sum(v => v ?? 0)
            : (decimal?)null;

        public decimal? AllocatedLabourTotal => GetTotal(ResourceType.Labour);

        public decimal? AllocatedMaterialTotal => GetTotal(ResourceType.Material);

        public decimal? AllocatedPlantTotal => GetTotal(ResourceType.Plant);

        public decimal? AllocatedSubcontractTotal => GetTotal(ResourceType.Subcontract);

        public decimal? AllocatedOtherTotal => GetTotal(ResourceType.Other);

        /// <summary>
        /// Takes new totals and refreshes every figure.
        /// </summary>
        public void SetAllocatedValues(IDictionary<ResourceType, decimal?> allocatedTotalByResourceType, decimal? estimatedTotal)
        {
            _allocatedTotalByResourceType = allocatedTotalByResourceType;
            var allocatedTotal = AllocatedTotal;
            _allocatedPercentage = allocatedTotal.HasValue && estimatedTotal.GetValueOrDefault() != 0m
                ? allocatedTotal.Value / estimatedTotal.Value * 100m
                : (decimal?)null;
            NotifyOfPropertyChange(null);
        }

        private decimal? GetTotal(ResourceType resourceType) =>
            _allocatedTotalByResourceType.TryGetValue(resourceType, out var total) ? total : null;
    }
}
