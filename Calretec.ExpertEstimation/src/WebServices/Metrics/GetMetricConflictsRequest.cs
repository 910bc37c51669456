/*
 * Carries the clipboard items meant for pasting and the target ProjectId, in a form both
 * DataContract and protobuf-net can serialize.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract, ProtoBuf.ProtoContract]
    public class GetMetricConflictsRequest : IRequest, IRequestResponse
    {
        [DataMember, ProtoBuf.ProtoMember(2)]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// OverwriteList makes incoming items replace the empty default array instead of being
        /// appended to it.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public MetricClipboardModel[] ItemsToPaste { get; set; } = new MetricClipboardModel[0];
    }
}
