/*
 * Request for the overhead user column analysis of a project. It names the project and the user
 * column by id and says whether escalation is included.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Analysis.UserColumn
{
    [ProtoContract]
    [DataContract]
    public class GetOverheadUserColumnAnalysisRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid UserColumnId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool IncludeEscalation { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid ProjectId { get; set; }
    }
}
