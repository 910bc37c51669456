namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffs;

using System;
using Entities.TakeOffSetAggregate;

/// <summary>
///     This fact is raised when new take-offs (<see cref="TakeOff" />)s have been added, updated or removed to a take-off
///     section (<see cref="TakeOffSet" />).
/// </summary>
public class TakeOffsUpdated : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffsUpdated" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in.</param>
    /// <param name="takeOffSet">The take-off set this fact relates to.</param>
    public TakeOffsUpdated(Guid projectId, TakeOffSet takeOffSet) : base(projectId)
    {
        // The whole set is carried rather than the individual lines, so subscribers re-read its
        // current state.
        TakeOffSet = takeOffSet;
    }

    /// <summary>
    ///     The take-off set this fact relates to.
    /// </summary>
    public TakeOffSet TakeOffSet { get; private set; }
}
