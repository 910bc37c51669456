/*
 * Supplies the ribbon entry that toggles a synchronised managed define in the spreadsheet of the
 * resource calculation templates view. It sits at index 3 of the
 * ResourceCalculationTemplatesSpreadsheet group. The toggle logic lives in
 * SyncManagedDefinesActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which inserts/removes (toggles) SyncManagedDefine into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesSpreadsheet, 3)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class SyncManagedDefinesAction : SyncManagedDefinesActionBase
    {
        /// <summary>
        /// The parameter order differs from the grid actions: security provider, then edition
        /// provider, then event broker. This matches the base constructor.
        /// </summary>
        public SyncManagedDefinesAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
