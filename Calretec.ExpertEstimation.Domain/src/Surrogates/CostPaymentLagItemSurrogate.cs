/*
 * Carries one cost payment lag item as a protobuf-net contract with three tagged fields, and
 * converts it to and from the domain CostPaymentLagItem through implicit operators that map null
 * to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CostPaymentLagItemSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public bool IsInheriting { get; }

        /// <summary>
        /// A plain int copied unchanged by both conversions, so no unit or range is enforced here.
        /// </summary>
        [ProtoMember(3)]
        public int CostDelay { get; }

        public CostPaymentLagItemSurrogate()
        {
        }

        public CostPaymentLagItemSurrogate(Guid id,  bool isInheriting, int costDelay)
        {
            Id = id;
            IsInheriting = isInheriting;
            CostDelay = costDelay;
        }

        public static implicit operator CostPaymentLagItemSurrogate(CostPaymentLagItem value)
        {
            // Arguments follow the constructor order id, isInheriting, costDelay, matching tags 1
            // to 3.
            return value == null ? null : new CostPaymentLagItemSurrogate(value.Id, value.IsInheriting, value.CostDelay);
        }

        public static implicit operator CostPaymentLagItem(CostPaymentLagItemSurrogate value)
        {
            return value == null ? null : new CostPaymentLagItem(value.Id, value.IsInheriting, value.CostDelay);
        }
    }
}
