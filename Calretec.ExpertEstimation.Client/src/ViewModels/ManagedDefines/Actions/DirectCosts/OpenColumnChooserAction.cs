/*
 * Puts the column chooser command for the direct cost view's managed defines table on the ribbon,
 * under the editing commands group. All behaviour comes from OpenColumnChooserActionTableViewBase,
 * which receives the event broker, security and product edition providers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// Shares its group with OpenFilterEditorAction, which passes no number, and
    /// OpenGridSearchAction, which passes 2.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewEditingCommands, 1)]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        public OpenColumnChooserAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
