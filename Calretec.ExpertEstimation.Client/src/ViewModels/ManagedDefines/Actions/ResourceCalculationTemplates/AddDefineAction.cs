/*
 * Supplies the add-define action for resource calculation templates; the class adds no logic, so
 * its attributes alone set where it appears.
 */
using System;
using System.Windows.Controls;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;

using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// Listed at position 0 of the resource calculation template defines group, for the owner view
    /// with the GUID below.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplateDefines, 0)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Hands each injected service straight to AddDefineActionBase.
        /// </summary>
        public AddDefineAction(
            IClientEventBroker clientEventBroker, 
            ManagedDefineViewModel.Factory managedDefineFactory, 
            ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, managedDefineFactory, securityProvider, productEditionProvider) { }
    }
}
