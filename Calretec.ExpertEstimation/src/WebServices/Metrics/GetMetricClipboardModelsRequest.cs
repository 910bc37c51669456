/*
 * Names a project and the metric Ids whose clipboard models are wanted; Ids starts as an empty
 * array, not null.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract, ProtoBuf.ProtoContract]
    public class GetMetricClipboardModelsRequest: IRequest, IRequestResponse
    {
        [DataMember, ProtoBuf.ProtoMember(2)]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Ids holds tag 1 even though it is declared after ProjectId, because protobuf-net matches
        /// members by tag, not by position.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Guid[] Ids { get; set; } = Array.Empty<Guid>();
    }
}
