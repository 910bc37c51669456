/*
 * Places the go-to-line command in the Window ribbon group of the resource view, while dialog
 * handling and navigation come from CostEstimateGotoLineActionBase.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    using BaseActions;
    using ClientInfrastructure.Dialogs;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;
    /// <summary>
    ///   This action provides logic for editing a goto a specific line number in Cost Estimate Resource view
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.Window, 9)]
    public class GoToLineAction : CostEstimateGotoLineActionBase
    {
        /// <summary>
        /// Passes all four dependencies straight to the base in the same order. The modal dialog
        /// provider is the one this action takes that the resource create and insert actions do
        /// not.
        /// </summary>
        public GoToLineAction
        (
            IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider
        )
            : base(
                  clientEventBroker,
                  modalDialogProvider,
                  securityProvider,
                  productEditionProvider
                  )
        { }
    }
}
