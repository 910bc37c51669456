/*
 * Response carrying resources as a clipboard model, with ErrorMessages and InfoMessages overridden
 * from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourcesForClipboardResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it is null until set. Unlike the message lists, it does not start
        /// empty.
        /// </summary>
        [ProtoMember(1), DataMember]
        public ResourceScheduleClipboardModel ResourceClipboardModel { get; set; }

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from payload tag 1.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
