/*
 * A ribbon action on the overhead cost schedule screen, placed eighth in the schedule
 * create-and-open subgroup. It adds no logic of its own: ViewScheduleManagedDefinesActionBase does
 * the work, and it receives the schedule type as a fixed argument.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Opens the managed defines of the overhead cost schedule item's estimate (the overhead twin
    /// of ViewDirectScheduleManagedDefinesAction).
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.ScheduleCreateAndOpenSubgroup, 8)]
    public class ViewOverheadScheduleManagedDefinesAction : ViewScheduleManagedDefinesActionBase
    {
        /// <summary>
        /// The schedule type is not injected but passed as the constant OverheadCostSchedule, so
        /// the container supplies only the broker and the two providers.
        /// </summary>
        public ViewOverheadScheduleManagedDefinesAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider, CostScheduleType.OverheadCostSchedule)
        {
        }
    }
}
