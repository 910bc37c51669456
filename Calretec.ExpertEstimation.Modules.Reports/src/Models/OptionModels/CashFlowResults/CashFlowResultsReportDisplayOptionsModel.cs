
/*
 * Holds the cash flow report's display period option, which starts as months, and raises a change
 * notification only when a different period is set.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CashFlowResults
{
    /// <summary>
    /// The cash flow report options for display and processing
    /// </summary>
    public class CashFlowResultsReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        public Calretec.ExpertEstimation.Enums.CashFlowDisplayPeriod DisplayPeriod
        {
            get => displayPeriod;

            set
            {
                // Assigning the current period again returns early, so no redundant change
                // notification is raised.
                if (Equals(this.displayPeriod, value))
                {
                    return;
                }

                this.displayPeriod = value;

                this.NotifyOfPropertyChange(nameof(this.DisplayPeriod));
            }
        }
        private Calretec.ExpertEstimation.Enums.CashFlowDisplayPeriod displayPeriod = Calretec.ExpertEstimation.Enums.CashFlowDisplayPeriod.Months;
    }
}
