/*
 * Summary row for direct costs. Its Name is the localized direct-costs label, read from the
 * resources when the instance is constructed.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Properties;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class DirectCostsSummaryItemDto : SummaryItemDto
    {
        public DirectCostsSummaryItemDto()
            : base(Properties.Resources.ProjectAnalysisDirectCostsLabel)
        {
        }
    }
}
