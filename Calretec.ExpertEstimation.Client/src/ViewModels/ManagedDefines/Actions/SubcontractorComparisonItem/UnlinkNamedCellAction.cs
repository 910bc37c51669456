/*
 * Supplies the unlink-named-cell ribbon entry for the subcontractor comparison item view, at index
 * 2 of the SubcontractorComparisonItemSpreadsheet group. It shares the owner view id of this
 * folder. Unlinking is inherited from UnlinkNamedCellActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonItem
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which removes a LinkNameCell into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonItemSpreadsheet, 2)]
    [RibbonOwnerViewId("D6E7F223-3469-494E-A7E2-4B204D35CC0C")]
    public class UnlinkNamedCellAction : UnlinkNamedCellActionBase
    {
        /// <summary>
        /// Forwards the security provider, edition provider and event broker unchanged to the base.
        /// </summary>
        public UnlinkNamedCellAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
        : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
