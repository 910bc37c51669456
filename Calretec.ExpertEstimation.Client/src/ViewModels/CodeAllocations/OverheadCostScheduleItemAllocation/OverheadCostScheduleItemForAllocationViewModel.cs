using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation
{
    /// <summary>
    /// One overhead cost schedule item as a row of the code allocation screen, with the share of
    /// it allocated to each code of the shown code set (code id to fraction of 1).
    /// </summary>
    public class OverheadCostScheduleItemForAllocationViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public OverheadCostScheduleItemForAllocationViewModel(OverheadCostScheduleItemDataModel model, IDictionary<Guid, decimal> codeAllocations)
        {
            Model = model;
            CodeAllocations = new Dictionary<Guid, decimal>(codeAllocations ?? new Dictionary<Guid, decimal>());
        }

        public OverheadCostScheduleItemDataModel Model { get; }

        public Guid Id => Model.Id;

        public IReadOnlyDictionary<Guid, decimal> CodeAllocations { get; }

        /// <summary>
        /// The same rule the server applies: no text-only items, no non-contributing formulas.
        /// </summary>
        public bool CanAllocateTo() => Model.IsValidToAllocate;
    }
}
