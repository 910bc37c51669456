using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation
{
    /// <summary>
    /// One direct cost schedule item as a row of the code allocation screen, with its allocations
    /// to the codes of the shown code set.
    /// </summary>
    public class DirectCostScheduleItemForAllocationViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        private List<IDirectScheduleItemAllocation> _allocations;

        public DirectCostScheduleItemForAllocationViewModel(DirectCostScheduleItemDataModel model, IEnumerable<IDirectScheduleItemAllocation> allocations)
        {
            Model = model;
            _allocations = allocations?.ToList();
        }

        public DirectCostScheduleItemDataModel Model { get; }

        public Guid Id => Model.Id;

        /// <summary>
        /// Null until the allocations are loaded.
        /// </summary>
        public List<IDirectScheduleItemAllocation> Allocations
        {
            get => _allocations;
            set
            {
                _allocations = value;
                NotifyOfPropertyChange();
            }
        }
    }

    /// <summary>
    /// Which direct cost schedule items may take code allocations: the same rule the server applies
    /// (no text-only items, no non-contributing formulas).
    /// </summary>
    public static class CanAllocateToCheck
    {
        public static bool CanAllocateTo(DirectCostScheduleItemForAllocationViewModel item) => item?.Model != null && item.Model.IsValidToAllocate;
    }
}
