/*
 * Response carrying a single resource, with the error and info message lists from ResponseBase
 * overridden here.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetSingleResourceResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it is null unless set.
        /// </summary>
        [ProtoMember(1), DataMember]
        public ResourceDto Resource { get; set; }

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from payload tag 1.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
