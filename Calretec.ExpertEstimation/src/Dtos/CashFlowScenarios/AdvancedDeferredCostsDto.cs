/*
 * Carries one advanced deferred cost entry for transport: an id, a date, a description and an
 * optional amount. It is serialized by protobuf-net and DataContract and also satisfies
 * IAdvancedDeferredCost.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class AdvancedDeferredCostsDto : IAdvancedDeferredCost
    {
        public AdvancedDeferredCostsDto()
        {
        }

        public AdvancedDeferredCostsDto(Guid id, DateTime date, string description, decimal? value)
        {
            this.Id = id;
            this.Date = date;
            this.Description = description;
            this.Value = value;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public DateTime Date { get; set; }

        [ProtoMember(3), DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Nullable. protobuf-net writes nothing for a null value, so a missing amount reads back
        /// as null rather than zero.
        /// </summary>
        [ProtoMember(4), DataMember]
        public decimal? Value { get; set; }
    }
}
