/*
 * Holds the calculated outcome for one estimate line, tied back to it by CostEstimateLineId: an
 * optional total and resource quantity, the referenced defines keyed by string, and flags marking
 * define and summation lines.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    [DataContract]
    public class CostEstimateLineResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostEstimateLineId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal? EstimateLineTotal { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal? ResourceQuantity { get; set; }

        /// <summary>
        /// Starts empty, so a result with no referenced defines holds an empty map rather than
        /// null.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; set; } = new Dictionary<string, ReferencedDefineDto>();

        [ProtoMember(5)]
        [DataMember]
        public bool IsDefineLine { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public bool IsSummationLine { get; set; }
    }
}
