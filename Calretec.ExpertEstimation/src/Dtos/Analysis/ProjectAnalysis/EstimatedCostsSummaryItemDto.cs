/*
 * A summary item whose name is always the estimated-costs label resource string, passed to the
 * SummaryItemDto base constructor.
 */
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class EstimatedCostsSummaryItemDto : SummaryItemDto
    {
        public EstimatedCostsSummaryItemDto() : base(Properties.Resources.ProjectAnalysisEstimatedCostsLabel)
        {
        }
    }
}
