/*
 * Supplies the column chooser ribbon entry for the grid in the resource calculation templates
 * view, at index 1 of the ResourceCalculationTemplatesGrid group. The filter editor sits at index
 * 0 and grid search at index 2. Opening the chooser is handled by
 * OpenColumnChooserActionTableViewBase, and nothing is overridden.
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
    /// This action and overriding sub-class represents a possible ribbon item, which opens the column chooser of grid.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesGrid, 1)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        /// <summary>
        /// Needs only the event broker, security provider and edition provider, which pass to the
        /// base unchanged and in that order.
        /// </summary>
        public OpenColumnChooserAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
