using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricDetails
{
    /// <summary>
    /// The display models for the metrics.
    /// </summary>
    public class MetricDetailsReportDisplayOptionsModel : MetricReportDisplayOptionsModelBase
    {
        #region Properties
        /// <summary>
        /// Indicates whether the project's define value should be displayed in the report.
        /// </summary>
        public bool ShowDefineValue
        {
            // Returns early when unchanged, so toggling to the same value raises no notification.
            get => this.showDefineValue;
            set
            {
                if (object.Equals(this.showDefineValue, value))
                    return;

                this.showDefineValue = value;
                base.NotifyOfPropertyChange(nameof(this.ShowDefineValue));
            }
        }
        #endregion

        #region Individual Fields
        /// <summary>
        /// Defaults to false, so the define value is hidden until it is turned on.
        /// </summary>
        private bool showDefineValue;
        #endregion
    }
}
