/*
 * Supplies the display options for the quotation comparisons report and hands its event broker,
 * security provider and user preference store to the shared report options base. SetData acts only
 * when the options were loaded from the view: it gets this report's display options model from the
 * preference store and runs the base class migration of general options on it.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisons;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons
{
    public class QuotationComparisonsReportOptionsViewModel
        : ReportOptionsViewModel<QuotationComparisonsReportDisplayOptionsModel, QuotationComparisonsReportDto>
    {
        public QuotationComparisonsReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore)
            : base(clientEventBroker, securityProvider, userPreferenceStore) { }

        public void SetData(QuotationComparisonsReportDto dto, bool usingReportConfiguration)
        {
            // Only options that came from the view take the stored general options; a saved
            // configuration or the user's own options stay as they are.
            if (!ReportOptionsLoadedFromView)
            {
                // Returning early leaves the current options as they are and never touches the
                // preference store.
                return;
            }

            var model = _userPreferenceStore.GetOrCreate<QuotationComparisonsReportDisplayOptionsModel>(false);

            // The fetched model is changed in place by the base class step.
            MigrateGeneralReportOptions(model);
        }
    }
}
