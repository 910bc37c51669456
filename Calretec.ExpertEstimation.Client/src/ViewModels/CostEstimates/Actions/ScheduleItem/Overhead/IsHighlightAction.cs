/*
 * Registers IsHighlightActionBase for this view, handing it the event broker and the factory for
 * highlight-setting operations.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Uses 4 in Rest_IsBoldAction, after bold at 0, italics at 1 and underline at 2. No action
    /// here uses 3.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_IsBoldAction, 4)]
    public class IsHighlightAction : IsHighlightActionBase
    {
        /// <summary>
        /// Passes all four arguments straight to the base in order.
        /// </summary>
        public IsHighlightAction(
            IClientEventBroker clientEventBroker, SetLineHighlightOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
