using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// Forwards codes and code set id to CodeAllocationsUpdated unchanged; only the type
    /// distinguishes this fact about code allocations removed from direct cost schedule items.
    /// </summary>
    public class DirectCostScheduleItemCodeAllocationsRemoved : CodeAllocationsUpdated
    {
        public DirectCostScheduleItemCodeAllocationsRemoved(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId, codes, codeSetId)
        {
        }
    }
}
