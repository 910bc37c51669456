/*
 * Defines the add-define action for independent subcontractor comparison, reusing
 * AddDefineActionBase unchanged and adding only ribbon attributes.
 */
using DevExpress.Xpf.Printing;

using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// Ranks first (order 0) in the independent subcontractor comparison defines group and is bound
    /// to the owner view named by this GUID.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentDefines, 0)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Pure pass-through constructor: the four services go to the base as received.
        /// </summary>
        public AddDefineAction(
            IClientEventBroker clientEventBroker, 
            ManagedDefineViewModel.Factory managedDefineFactory, 
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, managedDefineFactory, securityProvider, productEditionProvider) { }
    }
}
