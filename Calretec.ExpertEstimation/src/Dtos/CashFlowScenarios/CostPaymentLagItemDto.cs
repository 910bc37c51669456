/*
 * Carries a payment lag setting for one item: its id, an inheritance flag and a delay count. It is
 * a protobuf-net and DataContract message implementing ICostPaymentLagItem.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CostPaymentLagItemDto : ICostPaymentLagItem
    {
        public CostPaymentLagItemDto()
        {
        }

        public CostPaymentLagItemDto(Guid id, bool isInheriting, int costDelay)
        {
            Id = id;
            IsInheriting = isInheriting;
            CostDelay = costDelay;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public bool IsInheriting { get; set; }

        /// <summary>
        /// A plain int with no range check here, so negative or zero values pass through unchanged.
        /// </summary>
        [ProtoMember(3), DataMember]
        public int CostDelay { get; set; }
    }
}
