/*
 * Registers the check-parent schedule item command in the InsertTake ribbon group of the overhead
 * view. The class holds no state or logic of its own, so whatever it does with the direct and
 * overhead schedule command services comes from CheckParentScheduleItemActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Uses the same owner view id as every other action in this folder, so all of them are tied to
    /// one view.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.InsertTake, 1)]
    public class CheckParentScheduleItemAction : CheckParentScheduleItemActionBase
    {
        /// <summary>
        /// Takes both the direct cost and the overhead cost schedule command services, even though
        /// this ribbon entry belongs to the overhead view. The base receives all six arguments in
        /// the order they are declared.
        /// </summary>
        public CheckParentScheduleItemAction(IClientEventBroker clientEventBroker,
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
