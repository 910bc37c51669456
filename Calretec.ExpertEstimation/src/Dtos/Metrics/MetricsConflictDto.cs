using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Metrics
{
    /// <summary>
    /// How a pasted metric compares with the project: whether its name is already taken and, if
    /// so, the header fields of the metric that has it.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class MetricsConflictDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string MetricName { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool NameIsConflicting { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string ExistingItemName { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string ExistingDescription { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? ExistingMaximum { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? ExistingMinimum { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public MetricResultType ExistingResultType { get; set; }
    }
}
