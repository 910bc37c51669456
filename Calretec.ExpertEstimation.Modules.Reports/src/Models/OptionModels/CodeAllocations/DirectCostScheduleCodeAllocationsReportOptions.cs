/*
 * Code allocations report options for the direct cost schedule. These add a cost schedule item
 * selection filter to the shared base options and satisfy
 * ICostScheduleCodeAllocationsReportOptions.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations
{
    public sealed class DirectCostScheduleCodeAllocationsReportOptions : CodeAllocationsReportOptionsBase, ICostScheduleCodeAllocationsReportOptions
    {
        #region Fields

        private CostScheduleItemSelectionFilterModel selectionFilter;

        #endregion Fields

        #region Properties

        public CostScheduleItemSelectionFilterModel ItemSelectionFilter
        {
            get { return selectionFilter; }
            set
            {
                // The filter is compared by reference, so only a different instance notifies.
                // Edits inside the same filter object raise nothing here.
                if (ReferenceEquals(selectionFilter, value))
                {
                    return;
                }

                selectionFilter = value;

                NotifyOfPropertyChange(nameof(ItemSelectionFilter));
            }
        }

        #endregion Properties
    }
}
