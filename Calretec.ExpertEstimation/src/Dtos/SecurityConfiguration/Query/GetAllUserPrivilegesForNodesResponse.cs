/*
 * Reply holding a UserPrivilegeResultsDto under UsersPrivilegeResults for a nodes query. It also
 * carries the error and info lists at tags 1000 and 1001.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class GetAllUserPrivilegesForNodesResponse : ResponseBase
    {
        /// <summary>
        /// The name has a plural Users, unlike the container-node reply. It stays null until set
        /// because it has no initializer.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public UserPrivilegeResultsDto UsersPrivilegeResults { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
