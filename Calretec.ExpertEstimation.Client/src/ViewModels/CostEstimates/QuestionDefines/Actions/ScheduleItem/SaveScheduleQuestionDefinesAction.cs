/*
 * Saves an edited question define list against the cost schedule item of the current lock scope.
 * The overridden SaveQuestionDefines first publishes a client request on the event broker to get
 * that item's details. It then sends the list, the schedule item id and the schedule type read
 * back from the request to the command service. The command service's save response is returned
 * unchanged. Everything else is handled by SaveQuestionDefinesActionBase.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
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

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.ScheduleItem
{
    [RibbonOwnerViewId("ED5F1483-16C2-4FE5-9AE3-5FAF62349E73")]
    [RibbonGroup(RibbonGroup.Schedule_Item_LockOperations, 2)]
    public class SaveScheduleQuestionDefinesAction : SaveQuestionDefinesActionBase
    {
        public SaveScheduleQuestionDefinesAction(IClientEventBroker clientEventBroker,
            ICostEstimateCommandService costEstimateCommandService, ICostEstimateQueryService costEstimateQueryService,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker,
                costEstimateCommandService, costEstimateQueryService, securityProvider, productEditionProvider)
        {
        }

        protected override ISaveResponse SaveQuestionDefines(QuestionDefineListDto data)
        {
            var clientRequest = new ScheduleCostEstimateDetailsClientRequest(LockScope);

            // The request is built with only the lock scope, so ScheduleItemId and ScheduleType
            // are read from it only after publishing. The second argument is passed as true.
            ClientEventBroker.PublishClientRequest(clientRequest, true);

            // Both the item id and its schedule type come from the same request, so they describe
            // the same item. The request's ScheduleType is sent as CostScheduleType.
            return CostEstimateCommandService.SaveQuestionDefinesForScheduleItem(
                new SaveQuestionDefinesForScheduleItemRequest
                {
                    QuestionDefineList = data,
                    ScheduleItemId = clientRequest.ScheduleItemId,
                    CostScheduleType = clientRequest.ScheduleType
                });
        }
    }
}
