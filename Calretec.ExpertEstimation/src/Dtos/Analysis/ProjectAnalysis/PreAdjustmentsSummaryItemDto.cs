/*
 * Summary row for pre-adjustments. Its Name is the localized pre-adjustments label, read from the
 * resources at construction time.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Properties;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class PreAdjustmentsSummaryItemDto : SummaryItemDto
    {
        public PreAdjustmentsSummaryItemDto()
            : base(Properties.Resources.ProjectAnalysisPreadjustmentsLabel)
        {
        }
    }
}
