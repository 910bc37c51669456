/*
 * Overhead cost variant of the managed defines edit action, with no members of its own, so all
 * behaviour comes from ManagedDefinesEditActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesEdit, 0)]
    public class EditAction : ManagedDefinesEditActionBase
    {
        /// <summary>
        /// Unlike the cancel and save actions, this one also takes the user settings provider and
        /// passes it through to the base.
        /// </summary>
        public EditAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
