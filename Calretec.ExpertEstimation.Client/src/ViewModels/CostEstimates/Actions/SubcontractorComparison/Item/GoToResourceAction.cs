/*
 * Provides navigation from a subcontractor comparison item to a resource through
 * GoToResourceActionBase. The resource provider and a view activator typed to
 * ResourceExplorerResourceFilterActivationContext pass to the base with the security and edition
 * providers.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// Number 2 in the navigation group, between CreateTakeOffSetAction at 0 and
    /// GoToMatrixItemAction at 3.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemNavigation, 2)]
    public class GoToResourceAction : GoToResourceActionBase
    {
        /// <summary>
        /// Parameter order mirrors the base call exactly: the security provider leads here and the
        /// edition provider comes last.
        /// </summary>
        public GoToResourceAction(ISecurityProvider securityProvider, IResourceProvider resourceProvider,
                                  IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator,
                                  IProductEditionProvider productEditionProvider)
            : base(securityProvider, resourceProvider, viewActivator, productEditionProvider)
        {
        }
    }
}
