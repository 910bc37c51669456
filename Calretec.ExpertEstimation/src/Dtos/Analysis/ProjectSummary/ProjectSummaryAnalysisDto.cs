/*
 * Holds the summary items returned by a project summary analysis, typed as the SummaryItemDto
 * base.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary
{
    [ProtoContract]
    [DataContract]
    [ServiceKnownType(typeof(ProjectRootSummaryItemDto))]
    public class ProjectSummaryAnalysisDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<SummaryItemDto> Results { get; set; } = new List<SummaryItemDto>();
    }
}
