/*
 * Response carrying linked resources as a clipboard model, alongside the error and info message
 * lists overridden from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetLinkedResourcesForClipboardResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it is null until set. Unlike the lists below, it does not start
        /// empty.
        /// </summary>
        [ProtoMember(1), DataMember]
        public ResourceScheduleClipboardModel ResourceClipboardModel { get; set; }

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
