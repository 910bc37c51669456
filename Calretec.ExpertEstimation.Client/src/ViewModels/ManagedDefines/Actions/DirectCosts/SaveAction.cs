/*
 * Puts the managed defines save command on the direct cost view's ribbon, in the cost home group
 * beside the edit command. ManagedDefinesSaveActionBase supplies the behaviour from the three
 * providers passed through.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// Passes 2 within the cost home group, while EditAction passes no number there.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewCostHome, 2)]
    public class SaveAction : ManagedDefinesSaveActionBase
    {
        public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider):base(clientEventBroker,securityProvider,productEditionProvider)
        {
        }
    }
}
