using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// A CodeAllocationsUpdated subclass that adds nothing; its type alone marks code allocations
    /// added to overhead cost schedule items.
    /// </summary>
    public class OverheadCostScheduleItemCodeAllocationsAdded : CodeAllocationsUpdated
    {
        public OverheadCostScheduleItemCodeAllocationsAdded(Guid projectId, ICode[] codes, Guid codeSetId)
            : base(projectId, codes, codeSetId)
        {
        }
    }
}
