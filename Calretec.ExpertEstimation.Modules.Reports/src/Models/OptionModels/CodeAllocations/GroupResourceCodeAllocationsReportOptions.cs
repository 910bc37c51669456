/*
 * Code allocations report options for group resources. These extend the group resource report
 * options with a chosen code set and a flag that limits output to resources with allocations or
 * cost estimate allocations. Both setters skip unchanged values and notify otherwise.
 */
using System;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations
{
    public sealed class GroupResourceCodeAllocationsReportOptions : ProjectGroupResourcesReportDisplayOptionsModel
    {
        #region Fields

        private Guid? selectedCodeSetId;
        private bool groupResourceHasAllocationsOrCostEstimateAllocations;

        #endregion Fields

        #region Properties

        public Guid? SelectedCodeSetId
        {
            get { return selectedCodeSetId; }
            set
            {
                if (Nullable.Equals(selectedCodeSetId, value))
                {
                    return;
                }

                selectedCodeSetId = value;

                NotifyOfPropertyChange(nameof(SelectedCodeSetId));
            }
        }

        /// <summary>
        /// The backing field is named groupResourceHasAllocationsOrCostEstimateAllocations, but the
        /// notification carries the property name, which is what change listeners match on.
        /// </summary>
        public bool OnlyShowResourcesWithAllocationsOrCostEstimateAllocations
        {
            get { return groupResourceHasAllocationsOrCostEstimateAllocations; }
            set
            {
                if (Equals(groupResourceHasAllocationsOrCostEstimateAllocations, value))
                {
                    return;
                }

                groupResourceHasAllocationsOrCostEstimateAllocations = value;

                NotifyOfPropertyChange(nameof(OnlyShowResourcesWithAllocationsOrCostEstimateAllocations));
            }
        }

        #endregion Properties
    }
}
