/*
 * Response returning resource lookups drawn from linked projects as ResourceDto items, with the
 * ResponseBase message lists overridden here.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceLookupsFromLinkedProjectsResponse : ResponseBase
    {
        /// <summary>
        /// Same shape as GetResourceLookupsResponse. It starts empty and stays non-null unless
        /// assigned null.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<ResourceDto> Resources { get; set; } = new List<ResourceDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
