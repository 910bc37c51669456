using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// Passes its arguments unchanged to CodeAllocationsUpdated; only its type tells it apart from
    /// the other subclasses of that fact about direct schedule item allocations.
    /// </summary>
    public class CodeDirectScheduleItemAllocationsPercentagesChanged : CodeAllocationsUpdated
    {
        public CodeDirectScheduleItemAllocationsPercentagesChanged(Guid projectId, ICode[] codes, Guid codeSetId)
            : base(projectId, codes, codeSetId)
        {
        }
    }
}
