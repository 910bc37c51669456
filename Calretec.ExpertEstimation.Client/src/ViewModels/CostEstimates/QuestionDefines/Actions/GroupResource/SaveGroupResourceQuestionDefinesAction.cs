/*
 * Saves an edited question define list against the group resource of the current lock scope. The
 * overridden SaveQuestionDefines first publishes a client request on the event broker to get that
 * resource's details. It then sends the list, together with the resource id read back from the
 * request, to the command service. The command service's save response is returned unchanged.
 * Everything else, including the query service and the providers, is handled by
 * SaveQuestionDefinesActionBase.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.GroupResource
{
    [RibbonOwnerViewId("3E73F27D-A9C0-4BA6-8559-5A2410031934")]
    [RibbonGroup(RibbonGroup.GroupResource_LockOperations, 2)]
    public class SaveGroupResourceQuestionDefinesAction : SaveQuestionDefinesActionBase
    {
        public SaveGroupResourceQuestionDefinesAction(IClientEventBroker clientEventBroker,
            ICostEstimateCommandService costEstimateCommandService, ICostEstimateQueryService costEstimateQueryService,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker,
                costEstimateCommandService, costEstimateQueryService, securityProvider, productEditionProvider)
        {
        }

        protected override ISaveResponse SaveQuestionDefines(QuestionDefineListDto data)
        {
            var clientRequest = new GroupResourceCostEstimateDetailsClientRequest(LockScope);

            // The request is built with only the lock scope, so ResourceId is read from it only
            // after publishing. The second argument is passed as true.
            ClientEventBroker.PublishClientRequest(clientRequest, true);

            // The resource id comes from the request object, not from the question define list, so
            // the list alone does not decide which resource is saved.
            return CostEstimateCommandService.SaveQuestionDefinesForGroupResource(
                new SaveQuestionDefinesForGroupResourceRequest
                {
                    QuestionDefineList = data,
                    GroupResourceId = clientRequest.ResourceId
                });
        }
    }
}
