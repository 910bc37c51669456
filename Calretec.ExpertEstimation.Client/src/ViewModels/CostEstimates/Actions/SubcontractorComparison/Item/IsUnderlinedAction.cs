/*
 * Provides the underline toggle for subcontractor comparison lines by subclassing
 * IsUnderlinedActionBase. It forwards an event broker, a SetLineUnderlineOperation factory and the
 * security and edition providers.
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
    /// Number 2 in the font-style group, between italics at 1 and highlight at 4.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemFontStyle, 2)]
    public class IsUnderlinedAction : IsUnderlinedActionBase
    {
        /// <summary>
        /// Adds no logic of its own. Changing the underline behavior means editing
        /// IsUnderlinedActionBase or the operation, not this constructor.
        /// </summary>
        public IsUnderlinedAction(IClientEventBroker clientEventBroker, SetLineUnderlineOperation.Factory operationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
