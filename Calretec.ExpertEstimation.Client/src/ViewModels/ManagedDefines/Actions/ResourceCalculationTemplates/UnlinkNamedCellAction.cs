/*
 * Supplies the unlink-named-cell ribbon entry in the resource calculation templates view, at index
 * 2 of the ResourceCalculationTemplatesSpreadsheet group, after the link action at index 1.
 * Unlinking is inherited from UnlinkNamedCellActionBase without overrides.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which removes a LinkNameCell into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesSpreadsheet, 2)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class UnlinkNamedCellAction : UnlinkNamedCellActionBase
    {
        /// <summary>
        /// Takes the security provider, edition provider and event broker in that order and
        /// forwards them to the base unchanged.
        /// </summary>
        public UnlinkNamedCellAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
