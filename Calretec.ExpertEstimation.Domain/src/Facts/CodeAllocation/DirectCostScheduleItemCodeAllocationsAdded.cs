using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// Forwards codes and code set id to CodeAllocationsUpdated unchanged; only the type
    /// distinguishes this fact about code allocations added to direct cost schedule items.
    /// </summary>
    public class DirectCostScheduleItemCodeAllocationsAdded : CodeAllocationsUpdated
    {
        public DirectCostScheduleItemCodeAllocationsAdded(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId, codes, codeSetId)
        {
        }
    }
}
