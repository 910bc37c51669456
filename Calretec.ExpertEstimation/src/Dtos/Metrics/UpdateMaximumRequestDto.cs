using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Metrics
{
    /// <summary>
    /// The new maximum of one metric; null means no upper limit.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateMaximumRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? Maximum { get; set; }
    }
}
