namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;

using System;
using Entities.TakeOffSetAggregate;

/// <summary>
///     This fact is raised when the user changes the Description on a TakeOff Set.
/// </summary>
public class TakeOffSetDescriptionChanged : ProjectRelatedFact
{
    /// <summary>
    /// This property is publicly settable, so subscribers may replace the set after the fact is
    /// raised.
    /// </summary>
    public TakeOffSet TakeOffSet { get; set; }

    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffSetDescriptionChanged" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in</param>
    /// <param name="takeOffSet">The takeOffSet to which the change was made.</param>
    public TakeOffSetDescriptionChanged(Guid projectId, TakeOffSet takeOffSet) : base(projectId)
    {
        // The set is kept by reference, so readers see the description as it is now.
        TakeOffSet = takeOffSet;
    }
}
