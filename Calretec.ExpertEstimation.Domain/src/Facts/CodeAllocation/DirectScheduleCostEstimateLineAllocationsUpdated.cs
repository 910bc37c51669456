using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// A CodeAllocationsUpdated subclass that adds nothing; its type alone marks allocation updates
    /// on direct schedule cost estimate lines.
    /// </summary>
    public class DirectScheduleCostEstimateLineAllocationsUpdated : CodeAllocationsUpdated
    {
        public DirectScheduleCostEstimateLineAllocationsUpdated(Guid projectId, ICode[] codes, Guid codeSetId)
            : base(projectId, codes, codeSetId)
        {
        }
    }
}
