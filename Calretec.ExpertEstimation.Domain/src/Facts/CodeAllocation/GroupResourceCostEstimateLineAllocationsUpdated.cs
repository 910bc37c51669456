using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// A CodeAllocationsUpdated subclass that adds nothing; its type alone marks allocation updates
    /// on group resource cost estimate lines.
    /// </summary>
    public class GroupResourceCostEstimateLineAllocationsUpdated : CodeAllocationsUpdated
    {
        public GroupResourceCostEstimateLineAllocationsUpdated(Guid projectId, ICode[] codes, Guid codeSetId)
            : base(projectId, codes, codeSetId)
        {
        }
    }
}
