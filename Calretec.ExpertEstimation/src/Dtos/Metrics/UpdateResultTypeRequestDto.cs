/*
 * Carries one metric's id and the result type to give it. Both members are tagged for DataContract
 * and protobuf-net, so their tag numbers fix the wire layout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Metrics
{
    /// <summary>
    /// The new result type of one metric.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateResultTypeRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public MetricResultType ResultType { get; set; }
    }
}
