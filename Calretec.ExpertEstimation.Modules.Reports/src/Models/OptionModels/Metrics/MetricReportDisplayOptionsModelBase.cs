using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics
{
    /// <summary>
    /// A base option view for metrics report.
    /// </summary>
    public class MetricReportDisplayOptionsModelBase : ReportDisplayOptionsModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the selected item ids.
        /// </summary>
        public Guid[] SelectedItemIds
        {
            // Reference comparison: only assigning a different array instance notifies. Null is
            // accepted and is the initial value.
            get => this._selectedItemIds;
            set
            {
                if (object.Equals(this._selectedItemIds, value))
                    return;

                this._selectedItemIds = value;
                base.NotifyOfPropertyChange(nameof(this.SelectedItemIds));
            }
        }
        #endregion

        #region Individual Properties
        private Guid[] _selectedItemIds;
        #endregion
    }
}
