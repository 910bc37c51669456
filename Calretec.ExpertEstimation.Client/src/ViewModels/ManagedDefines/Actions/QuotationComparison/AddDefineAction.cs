/*
 * Registers an add-define action for quotation comparison, inheriting all behaviour from
 * AddDefineActionBase and supplying only ribbon placement.
 */
using System;

using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Printing;

using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison
{
    /// <summary>
    /// Order 0 puts the action first in its ribbon group, and the GUID string ties it to one owner
    /// view.
    /// </summary>
    [RibbonGroup(RibbonGroup.QuotationComparisonDefines, 0)]
    [RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Forwards all four dependencies to the base unchanged; the class keeps no state of its
        /// own.
        /// </summary>
        public AddDefineAction(
            IClientEventBroker clientEventBroker, 
            ManagedDefineViewModel.Factory managedDefineFactory, 
            ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, managedDefineFactory, securityProvider, productEditionProvider) { }
    }
}
