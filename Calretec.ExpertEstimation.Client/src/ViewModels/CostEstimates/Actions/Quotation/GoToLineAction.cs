/*
 * Binds CostEstimateGotoLineActionBase to the quotation owner view and the quotation position
 * ribbon group, adding only a forwarding constructor. It takes four dependencies because its base
 * constructor needs an event broker and a modal dialog provider as well as the security and
 * edition providers.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// In QuotationPositionRibbonGroup this action uses 9, while InsertLineParentAction uses 0 in
    /// the same group.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.QuotationPositionRibbonGroup, 9)]
    public class GoToLineAction
        : CostEstimateGotoLineActionBase
    {
        /// <summary>
        /// Each argument goes to the base unchanged and in the same order, so reordering these
        /// parameters must be matched in the base call.
        /// </summary>
        public GoToLineAction(
            IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(
                  clientEventBroker,
                  modalDialogProvider,
                  securityProvider,
                  productEditionProvider)
        {
        }
    }
}
