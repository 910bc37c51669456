using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Metrics
{
    /// <summary>
    /// The new minimum of one metric; null means no lower limit.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateMinimumRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? Minimum { get; set; }
    }
}
