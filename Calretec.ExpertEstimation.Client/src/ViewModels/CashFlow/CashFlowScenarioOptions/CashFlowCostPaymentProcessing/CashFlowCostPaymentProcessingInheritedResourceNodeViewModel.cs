/*
 * Wraps a ResourceModel as a resource leaf node in the cost payment processing tree. The base
 * receives the resource Id and the accrual model. UpdateFrom copies the resource's display and
 * rate fields, both at construction and whenever the node is refreshed from a newer model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowCostPaymentProcessing
{
    public class CashFlowCostPaymentProcessingInheritedResourceNodeViewModel :
        CashFlowCostPaymentProcessingInheritingNodeViewModel
    {
        public CashFlowCostPaymentProcessingInheritedResourceNodeViewModel(ResourceModel model, AccrualModel accrualModel)
            : base(model.Id, accrualModel)
        {
            UpdateFrom(model);
        }

        public void UpdateFrom(ResourceModel model)
        {
            // The resource's FolderId becomes ParentId, so the resource sits under the node of its
            // containing folder.
            ParentId               = model.FolderId;
            Name                   = model.Name;
            Description            = model.Description;
            BaseRate               = model.BaseRate;
            CalculatedRate         = model.CalculatedRate;
            // The model's Supplier value is exposed through the SubcontractorSupplier property.
            SubcontractorSupplier = model.Supplier;
            Code                   = model.Code;
            Unit = model.Unit;
        }

        public override InheritingNodeModelType Type => InheritingNodeModelType.Resource;
    }
}
