/*
 * Payment-lag tree node for a resource category, built from a folder. The folder supplies the
 * node's Id, parent and name, the base class builds the payment lag settings, and the node type is
 * ResourceCategory.
 */
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowCostPaymentLag
{
    public class CashFlowCostPaymentLagInheritedResourceCategoryNodeViewModel : CashFlowCostPaymentLagInheritingNodeViewModel
    {
        public CashFlowCostPaymentLagInheritedResourceCategoryNodeViewModel(FolderModel folderModel, PaymentLagModel paymentLagModel)
            : base(folderModel.Id, paymentLagModel)
        {
            UpdateFrom(folderModel);
        }
        /// <summary>
        /// Refreshes only ParentId and Name from the folder. Id and the payment lag settings stay
        /// as they are.
        /// </summary>
        public void UpdateFrom(FolderModel model)
        {
            ParentId = model.ParentId;
            Name = model.Name;
        }
        public override InheritingNodeModelType Type
        {
            get { return InheritingNodeModelType.ResourceCategory; }
        }
    }
}
