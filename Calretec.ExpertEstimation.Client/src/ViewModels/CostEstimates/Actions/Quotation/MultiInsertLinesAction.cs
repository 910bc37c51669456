/*
 * Declares the multi-line insert action as a subclass of MultiInsertLinesActionBase. It takes the
 * same insert operation factory as InsertLinesAction, plus a modal dialog provider and an
 * InsertMultipleItemsViewModel factory, and forwards all five dependencies to the base.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.InsertCostEstimateLineOperation;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// It shares the InsertLineParentAction parent with InsertLinesAction, at index 1 instead of 0.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_EDIT, 1)]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    public class MultiInsertLinesAction : MultiInsertLinesActionBase
    {
        /// <summary>
        /// Two different types named Factory appear here. The bare one comes from the using static
        /// import of InsertCostEstimateLineOperation, and the other is written in full as
        /// InsertMultipleItemsViewModel.Factory, which is what keeps them apart.
        /// </summary>
        public MultiInsertLinesAction(IModalDialogProvider modalDialogProvider,
            Factory insertOperationFactory, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            InsertMultipleItemsViewModel.Factory insertMultipleItemsViewModelFactory)
            : base(modalDialogProvider, insertOperationFactory, securityProvider, productEditionProvider, insertMultipleItemsViewModelFactory)
        {
        }
    }
}
