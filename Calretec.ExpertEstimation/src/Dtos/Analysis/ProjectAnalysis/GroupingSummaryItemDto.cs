/*
 * A summary item marked as a grouping item. The public constructor names it and sets
 * IsGroupingSummaryItem, while the protected one leaves that flag unset.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class GroupingSummaryItemDto : SummaryItemDto
    {
        protected GroupingSummaryItemDto()
        {
        }

        public GroupingSummaryItemDto(string name) : base(name)
        {
            IsGroupingSummaryItem = true;
        }
    }
}
