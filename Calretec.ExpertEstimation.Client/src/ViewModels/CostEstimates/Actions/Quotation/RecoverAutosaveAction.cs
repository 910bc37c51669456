/*
 * Declares the autosave recovery action for cost estimates as a subclass of
 * RecoverAutosaveActionBase. It forwards an event broker, a RestoreCostEstimateAutosaveViewModel
 * factory, a modal dialog provider and the security and edition providers.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.RestoreAutosave;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Although its group is COST_ESTIMATE_CLIPBOARD, index 10 keeps it well after the copy and
    /// paste actions, which use 1 and 2.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_CLIPBOARD, 10)]
    public class RecoverAutosaveAction : RecoverAutosaveActionBase
    {
        /// <summary>
        /// The parameters vmFactory and modalProvider are forwarded positionally as the second and
        /// third base arguments, and nothing is kept in this subclass.
        /// </summary>
        public RecoverAutosaveAction(IClientEventBroker clientEventBroker,
            RestoreCostEstimateAutosaveViewModel.Factory vmFactory,
            IModalDialogProvider modalProvider, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : 
            base(clientEventBroker, vmFactory, modalProvider, securityProvider, productEditionProvider)
        {
        }
    }
}
