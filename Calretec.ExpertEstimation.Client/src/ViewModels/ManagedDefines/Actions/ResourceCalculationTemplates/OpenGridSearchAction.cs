/*
 * Supplies the grid search ribbon entry in the resource calculation templates view, at index 2 of
 * the ResourceCalculationTemplatesGrid group, after the filter editor and column chooser.
 * Searching is inherited from OpenGridSearchActionTableViewBase with no overrides.
 */
using DevExpress.Data;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which the view grid search.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesGrid, 2)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
    {
        /// <summary>
        /// Forwards the event broker, security provider and edition provider to the base
        /// constructor in that order.
        /// </summary>
        public OpenGridSearchAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
