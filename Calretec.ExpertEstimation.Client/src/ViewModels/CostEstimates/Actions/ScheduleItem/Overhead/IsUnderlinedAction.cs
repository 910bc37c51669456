/*
 * Registers IsUnderlinedActionBase for this view, handing it the event broker and the factory for
 * underline-setting operations.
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
    /// Takes number 2 in Rest_IsBoldAction, after bold at 0 and italics at 1 and before highlight
    /// at 4.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_IsBoldAction, 2)]
    public class IsUnderlinedAction : IsUnderlinedActionBase
    {
        /// <summary>
        /// Passes all four arguments straight to the base in order.
        /// </summary>
        public IsUnderlinedAction(IClientEventBroker clientEventBroker, SetLineUnderlineOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
