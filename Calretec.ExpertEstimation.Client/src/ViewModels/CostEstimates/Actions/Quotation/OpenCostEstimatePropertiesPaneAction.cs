/*
 * Attaches OpenCostEstimatePropertiesPaneActionBase to the quotation owner view under the common
 * ribbon group. Its constructor only forwards dependencies, and like its siblings the class
 * declares no state.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// CommonRibbonGroup is shared with PasteParentSplitAction (0) and RedoAction (3), and this
    /// action uses 5.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.CommonRibbonGroup, 5)]
    public class OpenCostEstimatePropertiesPaneAction
        : OpenCostEstimatePropertiesPaneActionBase
    {
        /// <summary>
        /// Unlike its siblings, this constructor takes the event broker as the last parameter,
        /// matching this base constructor's order.
        /// </summary>
        public OpenCostEstimatePropertiesPaneAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
