/*
 * Wraps the lines of a prorated cost estimate update; Lines starts empty rather than null, so
 * callers can add to it without a null check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos
{
    [ProtoContract]
    [DataContract]
    public class CostEstimateOfProratedUpdate
    {
        [DataMember]
        [ProtoMember( 1 )]
        public List<CostEstimateLineOfProratedUpdate> Lines { get; set; } =
            new List<CostEstimateLineOfProratedUpdate>();
    }
}
