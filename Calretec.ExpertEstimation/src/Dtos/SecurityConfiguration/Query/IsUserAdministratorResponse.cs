/*
 * Reply holding one bool, IsUserAdministrator, plus the error and info message lists overridden
 * from ResponseBase, for protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class IsUserAdministratorResponse : ResponseBase
    {
        /// <summary>
        /// The bool defaults to false, so a reply that never sets it reads as false.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool IsUserAdministrator { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
