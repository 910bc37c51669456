/*
 * Shows a direct cost schedule item with extra columns for the amount allocated to it, overall and
 * per resource type. It inherits the item display from DirectCostScheduleItemViewModel and holds a
 * dictionary of totals by resource type, which the owning list replaces through
 * ChangeItemAllocatedValue when spread results change.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.PropertyUpdater;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations
{
    public class AllocatedItemSummaryViewModel : DirectCostScheduleItemViewModel
    {
        /// <summary>
        /// Signature used to create a summary from the item's model and its starting totals; the
        /// other constructor dependencies are not part of it.
        /// </summary>
        public delegate AllocatedItemSummaryViewModel AllocationItemFactory(DirectCostScheduleItemDataModel model,
                                                                    IDictionary<ResourceType, decimal?> allocatedTotalByResourceType);

        /// <summary>
        /// Replaced as a whole by ChangeItemAllocatedValue, never edited here; the dictionary
        /// passed in is held by reference.
        /// </summary>
        private IDictionary<ResourceType, decimal?> _allocatedTotalByResourceType;
        public AllocatedItemSummaryViewModel(ISubcontractorComparisonProvider subcontractorComparisonProvider,
                                          IUserSettingsProvider userSettingsProvider,
                                          IDirectCostScheduleItemPropertyUpdater updater,
                                          DirectCostScheduleItemDataModel model,
                                          IDictionary<ResourceType, decimal?> allocatedTotalByResourceType,
                                          ICostScheduleItemPropertyReferencer<DirectCostScheduleItemDataModel> propertyReferencer)
            : base(subcontractorComparisonProvider, userSettingsProvider, updater, model, propertyReferencer)
        {
            _allocatedTotalByResourceType = allocatedTotalByResourceType;
        }

        public decimal? AllocatedTotal
        {
            get
            {
                // An empty dictionary, or one holding only nulls, yields null so the column stays
                // blank instead of showing zero.
                if (!_allocatedTotalByResourceType.Values.Any(v => v.HasValue))
                {
                    return null;
                }
                // Once any value exists, nulls count as zero, so Labour 10, Material null and
                // Plant 5 give 15.
                return _allocatedTotalByResourceType.Values.Sum(val => val ?? 0);
            }
        }

        public decimal? AllocatedLabourTotal => _allocatedTotalByResourceType.GetValueOrDefault(ResourceType.Labour);

        public decimal? AllocatedMaterialTotal => _allocatedTotalByResourceType.GetValueOrDefault(ResourceType.Material);

        public decimal? AllocatedPlantTotal => _allocatedTotalByResourceType.GetValueOrDefault(ResourceType.Plant);

        public decimal? AllocatedSubcontractTotal => _allocatedTotalByResourceType.GetValueOrDefault(ResourceType.Subcontract);

        public decimal? AllocatedOtherTotal => _allocatedTotalByResourceType.GetValueOrDefault(ResourceType.Other);

        public void ChangeItemAllocatedValue(IDictionary<ResourceType, decimal?> allocatedValueByResourceType)
        {
            _allocatedTotalByResourceType = allocatedValueByResourceType;

            // Every derived total reads the replaced dictionary, so all six must be announced for
            // bound views to refresh.
            NotifyOfPropertyChange(() => AllocatedTotal);
            NotifyOfPropertyChange(() => AllocatedLabourTotal);
            NotifyOfPropertyChange(() => AllocatedMaterialTotal);
            NotifyOfPropertyChange(() => AllocatedPlantTotal);
            NotifyOfPropertyChange(() => AllocatedSubcontractTotal);
            NotifyOfPropertyChange(() => AllocatedOtherTotal);
        }

    }
}
