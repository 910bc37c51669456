namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;

using System;
using Entities.TakeOffSetAggregate;

/// <summary>
///     This fact is raised when the user changes the ReferenceName on a TakeOff Set.
/// </summary>
public class TakeOffSetReferenceNameChanged : ProjectRelatedFact
{
    /// <summary>
    /// This property is publicly settable, so any handler can replace the set.
    /// </summary>
    public TakeOffSet TakeOffSet { get; set; }

    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffSetReferenceNameChanged" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in</param>
    /// <param name="takeOffSet">The takeOffSet to which the change was made.</param>
    public TakeOffSetReferenceNameChanged(Guid projectId, TakeOffSet takeOffSet) : base(projectId)
    {
        // The set is held by reference, so readers see its current reference name rather than a
        // copy.
        TakeOffSet = takeOffSet;
    }
}
