/*
 * Response holding two booleans, the answer flag and Success. Both default to false, so an unset
 * response reads as unsuccessful with a negative answer.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class AllAttachmentsExistResponse : IResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public bool AllAttachmentsExist { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool Success { get; set; }
    }
}
