/*
 * Undo button of the direct cost schedule's editing ribbon group, at position 1, between Add Line
 * and Redo. The undo itself is done by the base action.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions
{
    /// <summary>
    /// Undoes the direct cost schedule's last edit (its screen's undo history).
    /// </summary>
    [Privilege(typeof(EditDirectCostSchedulePrivilege))]
    [RibbonGroup(RibbonGroup.DirectCostScheduleEditing, 1)]
    [RibbonOwnerViewId("9C7E6F6B-2063-4692-9508-CDDCF39CF11A")]
    public class UndoAction : UndoActionBase, IButtonAction
    {
        /// <summary>
        /// Only hands its dependencies to the base action. The event broker is the base's route to
        /// the screen, and the security and edition providers decide whether the button is
        /// available.
        /// </summary>
        public UndoAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
