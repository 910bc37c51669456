/*
 * One entry in a specific-elements substitution request, naming a direct cost schedule item, its
 * cost estimate and a managed define, plus a Success flag for that element.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    [ProtoContract]
    [DataContract]
    public class DirectCostItemElement
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
