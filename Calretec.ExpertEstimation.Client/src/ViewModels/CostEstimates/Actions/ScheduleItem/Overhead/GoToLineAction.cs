/*
 * Adds the go-to-line command to the view identified by the GUID that every action in this folder
 * shares. It sits in the GoTo ribbon group, and all of its behavior comes from
 * CostEstimateGotoLineActionBase.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Index 11 is the only thing that separates it from its GoTo siblings here, which use 0, 9 and
    /// 10.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.GoTo, 11)]
    public class GoToLineAction : CostEstimateGotoLineActionBase
    {
        /// <summary>
        /// Passes the event broker, modal dialog provider and both permission providers to the base
        /// unchanged, and adds no logic of its own.
        /// </summary>
        public GoToLineAction(IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(
            clientEventBroker, modalDialogProvider, securityProvider, productEditionProvider)
        {
        }
    }
}
