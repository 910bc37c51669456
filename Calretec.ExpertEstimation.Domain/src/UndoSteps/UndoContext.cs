using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Locks;

namespace Calretec.ExpertEstimation.Domain.UndoSteps;

/// <summary>
/// What the steps of one undo see: the record locks held in the project when the undo started,
/// so a step can leave locked records as they are.
/// </summary>
public class UndoContext
{
    public UndoContext(IEnumerable<LockDto> projectLocks)
    {
        ProjectLocks = projectLocks == null ? new List<LockDto>() : new List<LockDto>(projectLocks);
    }

    public IReadOnlyCollection<LockDto> ProjectLocks { get; }
}
