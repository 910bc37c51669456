/*
 * Request for a user column analysis that names the project and the user column by id. Unlike the
 * direct and overhead requests, it has no escalation flag.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Analysis.UserColumn
{
    [ProtoContract]
    [DataContract]
    public class GetUserColumnAnalysisRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid UserColumnId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ProjectId { get; set; }
    }
}
