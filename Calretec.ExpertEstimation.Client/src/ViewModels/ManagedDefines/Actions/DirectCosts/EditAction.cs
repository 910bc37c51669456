/*
 * Puts the managed defines edit command on the direct cost view's ribbon. It supplies a ribbon
 * owner view id and a group to ManagedDefinesEditActionBase, and passes the event broker,
 * security, user settings and product edition providers through unchanged.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewCostHome)]
    public class EditAction : ManagedDefinesEditActionBase
    {
        /// <summary>
        /// This class adds no behaviour of its own; it only forwards its dependencies to the base.
        /// </summary>
        public EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
			IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider)
			: base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
