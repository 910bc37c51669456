/*
 * Clipboard copy of a metric calculation sheet: an Id, line records, a source project id and
 * take-off sets. Data contract Order values match the protobuf field numbers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class MetricCalculationSheetClipboardModel : IAmAClipboardModel
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the list the constructor created, instead of
        /// appending the deserialized lines to it.
        /// </summary>
        [DataMember(Order = 2)]
        [ProtoMember(2, OverwriteList = true)]
        public List<MetricCalculationSheetLineClipboardModel> Lines { get; set; }

        [DataMember(Order = 3)]
        [ProtoMember(3)]
        public Guid SourceProjectId { get; set; }


        [DataMember(Order = 4)]
        [ProtoMember(4)]
        public TakeOffSetsClipboardModel TakeOffSets { get; set; }

        public MetricCalculationSheetClipboardModel()
        {
            Lines = new List<MetricCalculationSheetLineClipboardModel>();
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Lines and a new Id are set; a null
        /// project id becomes Guid.Empty.
        /// </summary>
        public MetricCalculationSheetClipboardModel(Guid? currentProjectId) : this()
        {
            SourceProjectId = currentProjectId ?? Guid.Empty;
        }
    }
}
