/*
 * Response listing ProjectOtherResourceTypeLabelDto entries for linked projects, with the
 * ResponseBase message lists overridden here.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetOtherTitleForLinkedProjectsResponse : ResponseBase
    {
        /// <summary>
        /// WCF keys this member by its property name, so renaming it changes the WCF contract while
        /// the protobuf contract, keyed by tag 1, stays the same.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<ProjectOtherResourceTypeLabelDto> OtherTitleForLinkedProjects { get; set; } = new List<ProjectOtherResourceTypeLabelDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
