/*
 * Overhead cost defines variant of the column chooser action. It has no members of its own, so its
 * behaviour comes from OpenColumnChooserActionTableViewBase.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesGrid, 1)]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        /// <summary>
        /// Forwards the event broker and both providers to the base unchanged.
        /// </summary>
        public OpenColumnChooserAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
