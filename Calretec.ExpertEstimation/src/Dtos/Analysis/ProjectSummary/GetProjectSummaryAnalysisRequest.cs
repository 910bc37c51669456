/*
 * Request for a project's summary analysis. It names the project by id and carries the options
 * that shape the result.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary
{
    [ProtoContract]
    [DataContract]
    public class GetProjectSummaryAnalysisRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public ProjectAnalysisOptionsDto ProjectAnalysisOptionsDto { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ProjectId { get; set; }
    }
}
