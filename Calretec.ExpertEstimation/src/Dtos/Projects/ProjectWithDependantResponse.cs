/*
 * Answers, for each project Guid, whether that project has dependants, together with the error and
 * info message lists from ResponseBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectWithDependantResponse : ResponseBase
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> HasDependantsByProjectId { get; set; } = new Dictionary<Guid, bool>();

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists separate from the dictionary's tag 1.
        /// </summary>
        [ProtoMember(1000, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
