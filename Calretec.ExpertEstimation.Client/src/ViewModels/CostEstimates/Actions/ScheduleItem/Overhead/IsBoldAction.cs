/*
 * Binds IsBoldActionBase to this view's ribbon, supplying the event broker and the factory for
 * bold-setting operations.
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
    /// Takes number 0 in Rest_IsBoldAction. Italics, underline and highlight use 1, 2 and 4 in the
    /// same group.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_IsBoldAction, 0)]
    public class IsBoldAction : IsBoldActionBase
    {
        /// <summary>
        /// The four arguments are forwarded to the base unchanged.
        /// </summary>
        public IsBoldAction(IClientEventBroker clientEventBroker, SetLineBoldOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
