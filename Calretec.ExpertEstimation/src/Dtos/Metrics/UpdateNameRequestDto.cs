/*
 * Request DTO pairing a metric's Guid with the name it should take.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Metrics
{
    /// <summary>
    /// The new name of one metric.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateNameRequestDto
    {
        /// <summary>
        /// Tag 1. This names the metric to rename.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Tag 2. This is the name the metric should take.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
    }
}
