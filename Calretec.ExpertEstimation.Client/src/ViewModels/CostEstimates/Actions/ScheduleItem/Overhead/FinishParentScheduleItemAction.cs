/*
 * Adds ribbon placement to FinishParentScheduleItemActionBase and nothing more. The direct-cost
 * and overhead-cost schedule command services are both handed to the base, along with user
 * settings.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Uses Communications_FinishParentScheduleItem with number 2, under the view id shared by
    /// every action in this namespace.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Communications_FinishParentScheduleItem, 2)]
    public class FinishParentScheduleItemAction : FinishParentScheduleItemActionBase
    {
        /// <summary>
        /// The six dependencies pass through to the base in their declared order, and no other work
        /// happens here.
        /// </summary>
        public FinishParentScheduleItemAction(
            IClientEventBroker clientEventBroker,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
