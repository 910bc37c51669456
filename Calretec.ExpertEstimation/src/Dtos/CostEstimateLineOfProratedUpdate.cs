/*
 * Names one cost estimate line by its number with an optional quantity, for protobuf or
 * data-contract transport.
 */
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos
{
    [ProtoContract]
    [DataContract]
    public class CostEstimateLineOfProratedUpdate
    {
        [DataMember]
        [ProtoMember( 1 )]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember( 2 )]
        public decimal? Quantity { get; set; }
    }
}
