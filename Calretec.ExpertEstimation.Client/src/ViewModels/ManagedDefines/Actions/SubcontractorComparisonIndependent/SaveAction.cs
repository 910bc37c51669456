/*
 * Supplies the save ribbon entry for the independent subcontractor comparison view, at index 2 of
 * the SubcontractorComparisonIndependentEdit group after edit and cancel. Saving is inherited from
 * ManagedDefinesSaveActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// Represents action to save all changes made to the selected managed defines.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentEdit, 2)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class SaveAction : ManagedDefinesSaveActionBase
    {
        /// <summary>
        /// Forwards the event broker, security provider and edition provider to the base in that
        /// order.
        /// </summary>
        public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
