/*
 * Quotation comparison variant of the managed define sync action. It declares no members, so its
 * behaviour comes from SyncManagedDefinesActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;

[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesNamedCells, 3)]
public class SyncManagedDefinesAction : SyncManagedDefinesActionBase
{
    /// <summary>
    /// Passes all three dependencies to the base in order.
    /// </summary>
    public SyncManagedDefinesAction(
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider, clientEventBroker)
    {
    }
}
