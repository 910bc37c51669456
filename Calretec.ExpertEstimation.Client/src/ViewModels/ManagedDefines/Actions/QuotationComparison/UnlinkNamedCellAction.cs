/*
 * Quotation comparison variant of the unlink named cell action. It has no members of its own, so
 * all behaviour is inherited from UnlinkNamedCellActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;

[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesNamedCells, 2)]
public class UnlinkNamedCellAction : UnlinkNamedCellActionBase
{
    /// <summary>
    /// Forwards its three dependencies to the base unchanged.
    /// </summary>
    public UnlinkNamedCellAction(
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider, clientEventBroker)
    {
    }
}
