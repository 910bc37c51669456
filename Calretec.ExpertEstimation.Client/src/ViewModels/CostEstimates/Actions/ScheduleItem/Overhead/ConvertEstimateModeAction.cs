/*
 * Binds the estimate-mode conversion command to the CorrectiveActions ribbon group of the overhead
 * view. All of its behaviour is left to ConvertEstimateModeActionBase.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Shares its owner view id with every other action in this folder. The number given with its
    /// group is 0.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.CorrectiveActions, 0)]
    public class ConvertEstimateModeAction : ConvertEstimateModeActionBase
    {
        /// <summary>
        /// Receives a factory for conversion operations plus security, event broker, dialog and
        /// edition providers, and forwards each one to the base without change.
        /// </summary>
        public ConvertEstimateModeAction(ConvertEstimateModeOperation.Factory convertEstimateModeOperationFactory, ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider, IProductEditionProvider productEditionProvider)
            : base(convertEstimateModeOperationFactory, securityProvider, clientEventBroker, modalDialogProvider, productEditionProvider)
        {
        }
    }
}
