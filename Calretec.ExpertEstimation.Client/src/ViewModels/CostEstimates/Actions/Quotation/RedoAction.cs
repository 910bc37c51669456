/*
 * Binds CostEstimateRedoActionBase to the quotation owner view in the common ribbon group. The
 * constructor only relays an event broker and the two providers to the base.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Uses 3 in the common group, between PasteParentSplitAction at 0 and the properties pane
    /// action at 5.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.CommonRibbonGroup, 3)]
    public class RedoAction
        : CostEstimateRedoActionBase
    {
        /// <summary>
        /// Here the broker comes first, matching the base call, whereas
        /// OpenCostEstimatePropertiesPaneAction puts the broker last.
        /// </summary>
        public RedoAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
