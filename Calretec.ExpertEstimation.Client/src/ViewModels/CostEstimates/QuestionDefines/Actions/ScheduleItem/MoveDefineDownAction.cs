/*
 * Ribbon action for the schedule-item owner view, registered in the Schedule_Item_Operations group
 * with index 3. All behaviour comes from MoveDefineDownActionBase. The constructor only forwards
 * the event broker and the security and product edition providers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.ScheduleItem
{
    [RibbonOwnerViewId("ED5F1483-16C2-4FE5-9AE3-5FAF62349E73")]
    [RibbonGroup(RibbonGroup.Schedule_Item_Operations, 3)]
    public class MoveDefineDownAction : MoveDefineDownActionBase
    {
        public MoveDefineDownAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider,
            productEditionProvider)
        {
        }
    }
}
