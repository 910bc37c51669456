/*
 * Declares the cost estimate ribbon action for converting estimate mode as a bare subclass of
 * ConvertEstimateModeActionBase. It only forwards its five dependencies to that base.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.ConvertEstimateModeOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// This action has index 0 in COST_ESTIMATE_MODE, the only group in this folder that uses that
    /// identifier.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_MODE, 0)]
    public class ConvertEstimateModeAction : ConvertEstimateModeActionBase
    {
        /// <summary>
        /// The unqualified Factory binds to the nested type in ConvertEstimateModeOperation through
        /// the using static import. If that import is removed, the type cannot be found.
        /// </summary>
        public ConvertEstimateModeAction(Factory convertEstimateModeOperationFactory,
            ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider,
            IProductEditionProvider productEditionProvider) : 
            base(convertEstimateModeOperationFactory, securityProvider, clientEventBroker, modalDialogProvider,
                productEditionProvider)
        {
        }
    }
}
