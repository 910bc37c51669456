using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffs;

using System;
using Interfaces;

/// <summary>
///     This fact is raised when take-offs (TakeOffs) has been removed from a take-off set (TakeOffSet).
/// </summary>
public class TakeOffsRemoved : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffsRemoved" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in.</param>
    /// <param name="takeOffsLine">The take-offs that have been removed. You can access their unique ids via the <see cref="ITakeOffLine.Id" /> property.</param>
    /// <param name="takeOffSetId">The id of the take-off set this take-off was removed from.</param>
    public TakeOffsRemoved(Guid projectId, ITakeOffLine[] takeOffsLine, Guid takeOffSetId) : base(projectId)
    {
        // The lines are kept by reference, so subscribers can still read the removed lines' data.
        TakeOffsLine = takeOffsLine;
        TakeOffSetId = takeOffSetId;
    }

    /// <summary>
    ///     The take-off that has been removed.
    /// </summary>
    public ITakeOffLine[] TakeOffsLine { get; private set; }

    /// <summary>
    ///     The id of the take-off set this take-off was removed from.
    /// </summary>
    public Guid TakeOffSetId { get; private set; }
}
