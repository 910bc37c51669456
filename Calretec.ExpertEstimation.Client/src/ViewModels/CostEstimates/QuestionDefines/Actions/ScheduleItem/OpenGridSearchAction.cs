/*
 * Ribbon action for the schedule-item owner view, registered in the Schedule_Item_Change_Columns
 * group with index 2. It takes all behaviour from OpenGridSearchActionTableViewBase in the shared
 * base actions. The constructor only forwards the event broker and the security and product
 * edition providers.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.ScheduleItem
{
    [RibbonOwnerViewId("ED5F1483-16C2-4FE5-9AE3-5FAF62349E73")]
    [RibbonGroup(RibbonGroup.Schedule_Item_Change_Columns, 2)]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
    {
        public OpenGridSearchAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider,
            productEditionProvider)
        {
        }
    }
}
