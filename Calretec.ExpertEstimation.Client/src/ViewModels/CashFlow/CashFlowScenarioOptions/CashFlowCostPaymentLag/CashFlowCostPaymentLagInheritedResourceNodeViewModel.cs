/*
 * Payment-lag tree node for a single resource. The resource's Id becomes the node Id, its details
 * are copied for display, and the node type is Resource.
 */
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowCostPaymentLag
{
    public class CashFlowCostPaymentLagInheritedResourceNodeViewModel :
        CashFlowCostPaymentLagInheritingNodeViewModel
    {
        public CashFlowCostPaymentLagInheritedResourceNodeViewModel(ResourceModel model, PaymentLagModel paymentLagModel)
            : base(model.Id, paymentLagModel)
        {
            UpdateFrom(model);
        }
        /// <summary>
        /// Places the resource under its folder's node by using FolderId as ParentId. Calling it
        /// again refreshes the displayed details but leaves the payment lag settings untouched.
        /// </summary>
        public void UpdateFrom(ResourceModel model)
        {
            ParentId = model.FolderId;
            Name = model.Name;
            Description = model.Description;
            BaseRate = model.BaseRate;
            CalculatedRate = model.CalculatedRate;
            SubcontractorSupplier = model.Supplier;
            Code = model.Code;
            Unit = model.Unit;
        }

        public override InheritingNodeModelType Type
        {
            get { return InheritingNodeModelType.Resource; }
        }
    }
}
