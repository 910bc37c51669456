/*
 * Binds the go-to-line behavior of CostEstimateGotoLineActionBase to the independent subcontractor
 * comparison view without adding logic. The constructor only forwards its four dependencies, so
 * any change to what the action does belongs in the base class.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// Shares GroupElements with InsertLineParentAction, which takes 0 where this action takes 9.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupElements, 9)]
    public class GoToLineAction : CostEstimateGotoLineActionBase
    {
        /// <summary>
        /// The base call passes arguments by position in the order received: the event broker and
        /// dialog provider come before the security and edition providers.
        /// </summary>
        public GoToLineAction(IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, modalDialogProvider, securityProvider,productEditionProvider)
        {
        }
    }
}
