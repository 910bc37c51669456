/*
 * Clipboard copy of one metric: an Id, a name, a description, an optional decimal minimum and
 * maximum, a result type enum, an embedded calculation sheet and the source project id.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class MetricClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Minimum and Maximum are nullable, so either bound may be absent; nothing here checks
        /// that Minimum is at most Maximum.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public decimal? Minimum { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal? Maximum { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public MetricResultType ResultType { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public MetricCalculationSheetClipboardModel CalculationSheet { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public Guid SourceProjectId { get; set; }
    }
}
