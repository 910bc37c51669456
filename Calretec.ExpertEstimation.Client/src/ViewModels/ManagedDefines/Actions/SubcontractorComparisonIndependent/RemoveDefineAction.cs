/*
 * Supplies the remove-define ribbon entry for the independent subcontractor comparison view. It
 * sits at index 1 of the SubcontractorComparisonIndependentActions group under the folder's shared
 * owner view id. Removal comes from RemoveDefineActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// Represents action to remove editing define from the quote spreadsheets.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentActions, 1)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class RemoveDefineAction : RemoveDefineActionBase
    {
        /// <summary>
        /// Takes the event broker, security provider and edition provider and gives them unchanged
        /// to the base.
        /// </summary>
        public RemoveDefineAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
