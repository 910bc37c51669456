/*
 * Wraps a FolderModel as a resource-category node in the cost payment processing tree. The base
 * receives the folder's Id and the accrual model, and UpdateFrom copies the parent link and name,
 * both at construction and on later refreshes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowCostPaymentProcessing
{
    public class CashFlowCostPaymentProcessingInheritedResourceCategoryNodeViewModel : 
        CashFlowCostPaymentProcessingInheritingNodeViewModel
    {
        public CashFlowCostPaymentProcessingInheritedResourceCategoryNodeViewModel(FolderModel folderModel, Models.CashFlowScenarios.AccrualModel accrualModel)
            : base(folderModel.Id, accrualModel)
        {
            UpdateFrom(folderModel);
        }

        public void UpdateFrom(FolderModel model)
        {
            ParentId = model.ParentId;
            Name = model.Name;
        }

        /// <summary>
        /// Marks this node as a resource category rather than a resource.
        /// </summary>
        public override InheritingNodeModelType Type => InheritingNodeModelType.ResourceCategory;
    }
}
