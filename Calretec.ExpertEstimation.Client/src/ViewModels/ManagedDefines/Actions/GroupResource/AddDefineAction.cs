/*
 * Offers the add-managed-define action for group resource rate defines. It inherits every
 * behaviour from AddDefineActionBase and only sets its own ribbon placement.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource
{
    /// <summary>
    /// The group value and the owner view id here are what separate this action from the other
    /// AddDefineAction classes with the same constructor.
    /// </summary>
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupDefines, 0)]
    [RibbonOwnerViewIdAttribute("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Each dependency goes straight to the base constructor, so this class keeps no state of
        /// its own.
        /// </summary>
        public AddDefineAction(IClientEventBroker clientEventBroker, ManagedDefineViewModel.Factory managedDefineFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, managedDefineFactory, securityProvider, productEditionProvider) { }
    }
}
