/*
 * Supplies the unlink-named-cell ribbon entry in the independent subcontractor comparison view, at
 * index 2 of the SubcontractorComparisonIndependentSpreadsheet group, after the link action at
 * index 1. Unlinking is inherited from UnlinkNamedCellActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which removes a LinkNameCell into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentSpreadsheet, 2)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class UnlinkNamedCellAction : UnlinkNamedCellActionBase
    {
        /// <summary>
        /// Forwards the security provider, edition provider and event broker to the base unchanged
        /// and in that order.
        /// </summary>
        public UnlinkNamedCellAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
