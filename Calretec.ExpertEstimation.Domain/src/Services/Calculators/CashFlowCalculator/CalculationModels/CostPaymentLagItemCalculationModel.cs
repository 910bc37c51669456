/*
 * Holds one node's cost delay in a folder/resource tree, resolving it through ParentItem when the
 * node inherits. The constructor fixes IsInheriting from the optional source item. ParentItem must
 * be assigned before CostDelay is read on an inheriting node.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels
{
    public class CostPaymentLagItemCalculationModel : ICostPaymentLagItemCalculationModel
    {
        private readonly int _costDelay;

        public CostPaymentLagItemCalculationModel(Guid id, ICostPaymentLagItem item, Guid parentId)
        {
            Id = id;
            ParentId = parentId;
            
            // A node without its own item inherits, except the empty-id global node, which keeps a
            // delay of zero.
            if (item == null && Id != Guid.Empty)
            {
                IsInheriting = true;
                return;
            }

            if (item == null)
            {
                IsInheriting = false;
                return;
            }

            // The empty-id node never inherits, even if its item asks to, so it ends every parent
            // chain.
            IsInheriting = item.IsInheriting && Id != Guid.Empty;
            _costDelay = item.CostDelay;
        }

        public int CostDelay
        {
            get
            {
                if (!IsInheriting)
                {
                    return _costDelay;
                }

                return ParentItem.CostDelay;
            }            
        }

        public Guid Id { get; }

        public bool IsInheriting { get; }

        public Guid ParentId { get; }

        public ICostPaymentLagItemCalculationModel ParentItem { get; set; }
    }
}
