/*
 * Describes how one item's cost payments accrue: an accrual type, a day count, a reference, a
 * period, an optional start date and an inheritance flag. It is serialized by protobuf-net and
 * DataContract and exposed through ICostPaymentProcessingItem.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CostPaymentProcessingItemDto : ICostPaymentProcessingItem
    {
        public CostPaymentProcessingItemDto()
        {
        }

        /// <summary>
        /// Parameter order differs from tag order: isInheriting comes last here but is ProtoMember
        /// 2. Match arguments by name when adding fields.
        /// </summary>
        public CostPaymentProcessingItemDto(Guid id, AccrualType accrualType, int days, AccrualReference reference,
            AccrualPeriod period, DateTime? startDate, bool isInheriting)
        {
            this.Id = id;
            this.AccrualType = accrualType;
            this.Days = days;
            this.Reference = reference;
            this.Period = period;
            this.StartDate = startDate;
            this.IsInheriting = isInheriting;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public bool IsInheriting { get; set; }

        [ProtoMember(3), DataMember]
        public AccrualType AccrualType { get; set; }

        [ProtoMember(4), DataMember]
        public int Days { get; set; }

        [ProtoMember(5), DataMember]
        public AccrualReference Reference { get; set; }

        [ProtoMember(6), DataMember]
        public AccrualPeriod Period { get; set; }

        /// <summary>
        /// Nullable. protobuf-net does not write a null start date, so it reads back as null.
        /// </summary>
        [ProtoMember(7), DataMember]
        public DateTime? StartDate { get; set; }
    }
}
