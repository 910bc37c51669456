namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;

using System;
using Entities.TakeOffSetAggregate;

/// <summary>
///     This fact is raised when the user changes the name of a TakeOff Set.
/// </summary>
public class TakeOffSetNameChanged : ProjectRelatedFact
{
    /// <summary>
    /// This property is publicly settable, unlike the private setters on the take-off line facts.
    /// </summary>
    public TakeOffSet TakeOffSet { get; set; }

    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffSetNameChanged" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in</param>
    /// <param name="takeOffSet">The takeOffSet to which the change was made.</param>
    public TakeOffSetNameChanged(Guid projectId, TakeOffSet takeOffSet) : base(projectId)
    {
        // The set is held by reference, so readers see its current name rather than a copy taken
        // when the fact was raised.
        TakeOffSet = takeOffSet;
    }
}
