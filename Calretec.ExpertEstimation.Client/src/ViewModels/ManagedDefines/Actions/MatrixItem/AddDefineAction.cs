/*
 * Offers the add-managed-define action in the tables, parts and assemblies ribbon group. The work
 * itself is inherited from AddDefineActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem
{
    /// <summary>
    /// Both ribbon attributes sit in one attribute list here, which has the same effect as
    /// declaring them separately.
    /// </summary>
    [RibbonOwnerViewIdAttribute("B1DAC2C4-D275-4360-B4E6-DD9993296D9D"), RibbonGroup(RibbonGroup.TablesPartsAssemblies, 0)]
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Hands the event broker, the view-model factory, the security provider and the edition
        /// provider to the base class unchanged.
        /// </summary>
        public AddDefineAction(IClientEventBroker clientEventBroker, ManagedDefineViewModel.Factory managedDefineFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, managedDefineFactory, securityProvider, productEditionProvider) { }
    }
}
