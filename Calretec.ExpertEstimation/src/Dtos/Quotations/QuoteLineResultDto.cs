/*
 * Returns the calculated rate and total for one quote line, identified by Id, and is marked for
 * DataContract, [Serializable] and protobuf-net use.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [DataContract]
    [Serializable]
    [ProtoContract]
    public class QuoteLineResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal CalculatedRate { get; set; }               

        [ProtoMember(3)]
        [DataMember]
        public decimal Total { get; set; }               
    }
}
