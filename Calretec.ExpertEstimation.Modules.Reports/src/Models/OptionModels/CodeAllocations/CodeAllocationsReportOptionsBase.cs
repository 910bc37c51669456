/*
 * Shared options for the code allocations reports: whether cost estimate lines are shown, the
 * chosen code set and the chosen item ids. Each setter stores the value and notifies only when it
 * differs from the current one.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations
{
    public abstract class CodeAllocationsReportOptionsBase : ReportDisplayOptionsModel
    {
        #region Fields

        private bool showCostEstimateLines;
        private Guid? selectedCodeSetId;
        private Guid[]? selectedItemIds;

        #endregion Fields

        #region Properties

        public bool ShowCostEstimateLines
        {
            get { return showCostEstimateLines; }
            set
            {
                if (Equals(showCostEstimateLines, value))
                {
                    return;
                }

                showCostEstimateLines = value;

                NotifyOfPropertyChange(nameof(ShowCostEstimateLines));
            }
        }

        public Guid? SelectedCodeSetId
        {
            get { return selectedCodeSetId; }
            set
            {
                // Nullable.Equals treats two nulls as equal, so clearing an already empty code set
                // selection raises no notification.
                if (Nullable.Equals(selectedCodeSetId, value))
                {
                    return;
                }

                selectedCodeSetId = value;

                NotifyOfPropertyChange(nameof(SelectedCodeSetId));
            }
        }

        public Guid[]? SelectedItemIds
        {
            get { return selectedItemIds; }
            set
            {
                // Equals on arrays compares references. A new array holding the same ids still
                // notifies, while changing elements inside the current array does not.
                if (Equals(selectedItemIds, value))
                {
                    return;
                }

                selectedItemIds = value;

                NotifyOfPropertyChange(nameof(SelectedItemIds));
            }
        }

        #endregion Properties
    }
}
