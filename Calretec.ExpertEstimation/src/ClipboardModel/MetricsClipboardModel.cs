/*
 * Groups an array of metric records with a source project id and take-off sets into one clipboard
 * payload; the constructor sets Metrics to an empty array, so it is not null on creation.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class MetricsClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public MetricClipboardModel[] Metrics { get; set; }


        [ProtoMember(2)]
        [DataMember]
        public Guid SourceProjectId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public TakeOffSetsClipboardModel TakeOffSets { get; set; }

        public MetricsClipboardModel()
        {
            Metrics = new MetricClipboardModel[0];
        }
    }
}
