using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels
{
    /// <summary>
    /// Filter options for the Item selection view.
    /// </summary>
    public class CostScheduleItemSelectionFilterModel : PropertyChangedBase
    {
        /// <summary>
        /// Nullable flags allow a third state, null, alongside true and false. Only the constructor
        /// sets them to false.
        /// </summary>
        private bool? showTextOnlyItems;
        private bool? showProvisionalSums;

        public CostScheduleItemSelectionFilterModel()
        {
            // Notifications are suspended while the defaults are set, so no handler sees
            // construction-time changes.
            this.IsNotifying = false;
            this.ShowProvisionalSums = false;
            this.ShowTextOnlyItems = false;
            // Notifications are re-enabled last. Any property set before this line stays silent.
            this.IsNotifying = true;
        }

        #region Properties
        /// <summary>
        /// Indicates whether text items should be filtered in the view.
        /// </summary>
        public bool? ShowTextOnlyItems
        {
            get => this.showTextOnlyItems;
            set
            {
                // Nullable equality: null equals null, and null differs from false, so moving
                // between them notifies.
                if (Equals(this.showTextOnlyItems, value))
                    return;

                this.showTextOnlyItems = value;
                NotifyOfPropertyChange(nameof(this.ShowTextOnlyItems));
            }
        }
        /// <summary>
        /// Indicates whether provisional sums should be filtered in the view.
        /// </summary>
        public bool? ShowProvisionalSums
        {
            get => this.showProvisionalSums;
            set
            {
                if (Equals(this.showProvisionalSums, value))
                    return;

                this.showProvisionalSums = value;
                NotifyOfPropertyChange(nameof(this.ShowProvisionalSums));
            }
        }
        #endregion
    }
}
