/*
 * Binds IsItalicsActionBase to this view's ribbon, supplying the event broker and the factory for
 * italics-setting operations.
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
    /// Takes number 1 in Rest_IsBoldAction, following bold at 0 and preceding underline at 2.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_IsBoldAction, 1)]
    public class IsItalicsAction : IsItalicsActionBase
    {
        /// <summary>
        /// The four arguments are forwarded to the base unchanged.
        /// </summary>
        public IsItalicsAction(IClientEventBroker clientEventBroker, SetLineItalicsOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
