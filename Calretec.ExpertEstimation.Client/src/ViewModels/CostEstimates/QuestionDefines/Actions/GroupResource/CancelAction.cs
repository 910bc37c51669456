/*
 * Ribbon action registered in the GroupResource_LockOperations group with index 1, for the same
 * owner view as the other group-resource question-define actions. It adds no logic of its own. The
 * event broker, the security and edition providers and the cost estimate helper service all go
 * straight to CancelActionBase.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.GroupResource
{
    [RibbonOwnerViewId("3E73F27D-A9C0-4BA6-8559-5A2410031934")]
    [RibbonGroup(RibbonGroup.GroupResource_LockOperations, 1)]
    public class CancelAction : CancelActionBase
    {
        public CancelAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService) : base(clientEventBroker,
            securityProvider, productEditionProvider, costEstimateClientHelperService)
        {
        }
    }
}
