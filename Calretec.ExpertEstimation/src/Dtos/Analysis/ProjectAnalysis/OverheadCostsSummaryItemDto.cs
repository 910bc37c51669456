/*
 * Summary row for overhead costs. Its Name is the localized overhead-costs label, read from the
 * resources at construction time.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Properties;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostsSummaryItemDto : SummaryItemDto
    {
        public OverheadCostsSummaryItemDto()
            : base(Properties.Resources.ProjectAnalysisOverheadCostsLabel)
        {
        }
    }
}
