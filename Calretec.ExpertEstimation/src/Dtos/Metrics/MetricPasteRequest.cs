using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Metrics
{
    /// <summary>
    /// A metric from the clipboard to paste, with the way its name clash was resolved.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class MetricPasteRequest
    {
        public MetricPasteRequest()
        {
            Resolution = ConflictResolution.KeepBoth;
        }

        /// <summary>
        /// The name the metric had on the clipboard.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string PastedName { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public MetricClipboardModel Metric { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public ConflictResolution Resolution { get; set; }
    }
}
