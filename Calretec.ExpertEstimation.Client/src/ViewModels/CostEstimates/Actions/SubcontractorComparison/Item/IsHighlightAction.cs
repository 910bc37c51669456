/*
 * Provides the highlight toggle for subcontractor comparison lines through IsHighlightActionBase,
 * which does all the work. The base receives the event broker, a SetLineHighlightOperation factory
 * and the security and edition providers.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// Number 4 in the font-style group. Bold, italics and underline take 0, 1 and 2, so 3 is
    /// unused among them.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemFontStyle, 4)]
    public class IsHighlightAction : IsHighlightActionBase
    {
        /// <summary>
        /// Arguments go to the base unchanged and in order. The factory type is what sets this
        /// action apart from the other font-style ones.
        /// </summary>
        public IsHighlightAction(IClientEventBroker clientEventBroker, SetLineHighlightOperation.Factory operationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
