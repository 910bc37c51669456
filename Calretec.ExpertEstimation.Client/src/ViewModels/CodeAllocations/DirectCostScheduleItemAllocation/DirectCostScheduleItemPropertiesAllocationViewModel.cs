using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation
{
    /// <summary>
    /// One allocation shared by the selected schedule items, as a row of the allocation properties
    /// pane. Percentage and type are edited in the grid; the pane sends the change to the server.
    /// </summary>
    public class DirectCostScheduleItemPropertiesAllocationViewModel : PropertyChangedBaseEx, IDirectScheduleItemAllocation
    {
        private decimal _allocatedPercentage;
        private CodeAllocationType _allocationType;

        public DirectCostScheduleItemPropertiesAllocationViewModel(Guid id, CodeDataModel code, decimal allocatedPercentage,
            CodeAllocationType allocationType, CodeSetDataModel codeSet)
        {
            Id = id;
            Code = code;
            _allocatedPercentage = allocatedPercentage;
            _allocationType = allocationType;
            CodeSet = codeSet;
        }

        public Guid Id { get; }

        /// <summary>
        /// Null when the code is not in the code set's look-up.
        /// </summary>
        public CodeDataModel Code { get; }

        public CodeSetDataModel CodeSet { get; }

        public Guid CodeId => Code?.Id ?? Guid.Empty;

        public Guid CodeSetId => Code?.CodeSetId ?? CodeSet?.Id ?? Guid.Empty;

        public string CodeName => Code?.Name;

        public decimal AllocatedPercentage
        {
            get => _allocatedPercentage;
            set
            {
                if (_allocatedPercentage == value) return;
                _allocatedPercentage = value;
                NotifyOfPropertyChange();
            }
        }

        public CodeAllocationType AllocationType
        {
            get => _allocationType;
            set
            {
                if (_allocationType == value) return;
                _allocationType = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
