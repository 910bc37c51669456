/*
 * Reply holding one bool setting, InheritPrivilegesWhenCopyingProjects, with the error and info
 * message lists at tags 1000 and 1001.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class ServerPrivilegeAssignmentOptionsResponse : ResponseBase
    {
        /// <summary>
        /// The flag is at tag 1 and reads as false when left unset.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool InheritPrivilegesWhenCopyingProjects { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
