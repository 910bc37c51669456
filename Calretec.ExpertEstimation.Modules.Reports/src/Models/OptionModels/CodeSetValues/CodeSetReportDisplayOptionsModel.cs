/*
 * Options for the code set values report: the chosen item id plus optional arrays of selected
 * units and factors. Each setter notifies only when its value changes.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetValues
{
    public class CodeSetReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Properties

        private string[]? selectedUnits;
        private Guid? selectedItemId;
        private string[]? selectedFactors;

        public string[]? SelectedUnits
        {
            get => selectedUnits;

            set
            {
                // Arrays are compared by reference, so a fresh array with identical strings still
                // notifies. Null and an empty array also count as different values.
                if (Equals(this.selectedUnits, value))
                {
                    return;
                }

                this.selectedUnits = value;

                this.NotifyOfPropertyChange(nameof(this.SelectedUnits));
            }
        }

        public Guid? SelectedItemId
        {
            get => selectedItemId;

            set
            {
                if (Nullable.Equals(this.selectedItemId, value))
                {
                    return;
                }

                this.selectedItemId = value;

                this.NotifyOfPropertyChange(nameof(this.SelectedItemId));
            }
        }

        public string[]? SelectedFactors
        {
            get => selectedFactors;

            set
            {
                if (Equals(this.selectedFactors, value))
                {
                    return;
                }

                this.selectedFactors = value;

                this.NotifyOfPropertyChange(nameof(this.SelectedFactors));
            }
        }

        #endregion Properties
    }
}
