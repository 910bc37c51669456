using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation
{
    /// <summary>
    /// One code allocation shared by the selected overhead items, as a row of the allocation
    /// properties pane: the code (found in the code set) and the share allocated to it.
    /// </summary>
    public class PartialCodeAllocationViewModel : PropertyChangedBaseEx, IPartialCodeAllocation
    {
        private CodeDataModel _code;
        private decimal _allocatedPercentage;

        public PartialCodeAllocationViewModel(Guid codeId, decimal allocatedPercentage, CodeSetDataModel codeSet)
        {
            _code = codeSet?.Items.FirstOrDefault(c => c != null && c.Id == codeId);
            _allocatedPercentage = allocatedPercentage;
        }

        public CodeDataModel Code
        {
            get => _code;
            set
            {
                _code = value;
                NotifyOfPropertyChange();
            }
        }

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
    }
}
