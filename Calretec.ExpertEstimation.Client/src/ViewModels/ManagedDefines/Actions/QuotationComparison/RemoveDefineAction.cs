/*
 * Quotation comparison variant of the remove-define action. It declares no members, so all
 * behaviour comes from RemoveDefineActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;

[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesManage, 1)]
public class RemoveDefineAction : RemoveDefineActionBase
{
    /// <summary>
    /// Forwards the broker and both providers to the base unchanged.
    /// </summary>
    public RemoveDefineAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) : base(
        clientEventBroker,
        securityProvider,
        productEditionProvider)
    {
    }
}
