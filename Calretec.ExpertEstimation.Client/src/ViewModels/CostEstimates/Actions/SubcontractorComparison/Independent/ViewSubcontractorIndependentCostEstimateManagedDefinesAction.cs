/*
 * Opens the managed defines view for an independent cost estimate within a subcontractor
 * comparison, replacing the base class behaviour. It first asks, through the event broker, for the
 * comparison, independent estimate and subcontractor ids of the current lock scope. It then
 * requests SubcontractorComparisonIndependentCostEstimateManagedDefinesViewModel, passing those
 * three ids as named parameters.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.ComparisonDetails;
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.CostEstimateView, 8)]
    public class ViewSubcontractorIndependentCostEstimateManagedDefinesAction : ViewManagedDefinesActionBase
    {
        public ViewSubcontractorIndependentCostEstimateManagedDefinesAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        public override void OnExecute()
        {
            var request = new GetSubcontractorComparisonIndependentCostEstimateDetailsClientRequest(LockScope);
            // The ids are read back from this same request object below. They depend on a handler
            // filling them in while PublishClientRequest runs, so this publish must come before
            // the view request.
            ClientEventBroker.PublishClientRequest(request);

            // Each value goes in under the given name as a ViewRequestParameter. Any id the
            // handler left unset is passed on as it stands.
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(
                typeof(SubcontractorComparisonIndependentCostEstimateManagedDefinesViewModel),
                new ViewRequestParameter("subcontractorComparisonId", request.SubcontractorComparisonId),
                new ViewRequestParameter("independentCostEstimateId", request.IndependentCostEstimateId),
                new ViewRequestParameter("subcontractorId", request.SubcontractorId)));
        }
    }
}
