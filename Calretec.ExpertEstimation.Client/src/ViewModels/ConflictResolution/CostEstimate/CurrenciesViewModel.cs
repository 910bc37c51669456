/*
 * Ties the currencies base view model to cost-estimate decisions and passes the event broker to
 * the base. It is marked to use the Resource currencies view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.CurrenciesViewModel))]
    public class CurrenciesViewModel : CurrenciesBaseViewModel<CostEstimateConflictResolutionDecisions>
    {
        public CurrenciesViewModel (IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
