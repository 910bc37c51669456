/*
 * Quotation comparison variant of the managed defines save action, with no members of its own, so
 * its behaviour comes from ManagedDefinesSaveActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;

[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesEdit, 2)]
public class SaveAction : ManagedDefinesSaveActionBase
{
    /// <summary>
    /// Forwards the broker and both providers to the base unchanged.
    /// </summary>
    public SaveAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
    {
    }
}
