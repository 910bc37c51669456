/*
 * Provides the italics toggle for subcontractor comparison lines. IsItalicsActionBase receives the
 * event broker, a SetLineItalicsOperation factory and the security and edition providers, and
 * carries the behavior.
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
    /// Number 1 in the font-style group, between bold at 0 and underline at 2.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemFontStyle, 1)]
    public class IsItalicsAction : IsItalicsActionBase
    {
        /// <summary>
        /// Forwards all four arguments unchanged. The operation factory type must match what
        /// IsItalicsActionBase expects.
        /// </summary>
        public IsItalicsAction(IClientEventBroker clientEventBroker, SetLineItalicsOperation.Factory operationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
