/*
 * Offers the add-managed-define action in the direct-costs ribbon group. All of its behaviour
 * comes from AddDefineActionBase, so changes to what the action does belong in the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// The ribbon group and the owner view id are the only things that set this class apart from
    /// its base.
    /// </summary>
    [RibbonGroup(RibbonGroup.DirectCosts, 0)]
    [RibbonOwnerViewIdAttribute("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")] 
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor and does nothing else.
        /// </summary>
        public AddDefineAction(IClientEventBroker clientEventBroker, ManagedDefineViewModel.Factory managedDefineFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, managedDefineFactory, securityProvider, productEditionProvider) { }
    }
}
