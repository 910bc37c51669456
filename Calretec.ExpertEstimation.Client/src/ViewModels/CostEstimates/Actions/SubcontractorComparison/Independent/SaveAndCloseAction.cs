/*
 * Exposes SaveAndCloseActionBase unchanged on the ribbon view shared by this folder's actions. Its
 * constructor only forwards the event broker and the security and edition providers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// Goes in the CostEstimateEstimating group at position 0, which is a different group from the
    /// plain Save button.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.CostEstimateEstimating, 0)]
    public class SaveAndCloseAction : SaveAndCloseActionBase
    {
        public SaveAndCloseAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
