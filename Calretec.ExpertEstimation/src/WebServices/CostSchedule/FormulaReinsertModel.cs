/*
 * Sealed DTO pairing a line id with a new formula string and the original formula string,
 * exchanged by protobuf-net field number or by data contract name.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CostSchedule
{
    [ProtoContract]
    [DataContract]
    public sealed class FormulaReinsertModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid LineId { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public string NewFormula { get; set; }
        [ProtoMember(3)]
        [DataMember]
        public string OriginalFormula { get; set; }
    }

}
