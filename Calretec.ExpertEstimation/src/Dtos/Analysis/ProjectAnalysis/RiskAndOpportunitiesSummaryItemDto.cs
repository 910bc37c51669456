/*
 * Summary row for risks and opportunities. Its Name is the localized label, read from the
 * resources when the row is constructed.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Properties;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class RiskAndOpportunitiesSummaryItemDto : SummaryItemDto
    {
        public RiskAndOpportunitiesSummaryItemDto()
            : base(Properties.Resources.ProjectAnalysisRiskAndOpportunitiesCostsLabel)
        {
        }
    }
}
