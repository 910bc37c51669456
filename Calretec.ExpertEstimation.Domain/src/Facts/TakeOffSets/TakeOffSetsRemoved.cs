using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;

using System;
using Interfaces;

/// <summary>
///     This fact is raised when take-off sections (TakeOffSet) has been removed.
/// </summary>
public class TakeOffSetsRemoved : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffSetsRemoved" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in.</param>
    /// <param name="takeOffSets">The take-off sets that have been removed. You can access their unique ids via the <see cref="ITakeOffSet.Id" /> property.</param>
    public TakeOffSetsRemoved(Guid projectId, ITakeOffSet[] takeOffSets, bool hasTakeOffSets) : base(projectId)
    {
        // The array is stored as given, without being copied.
        TakeOffSets = takeOffSets;
        HasTakeOffSets = hasTakeOffSets;
    }

    public ITakeOffSet[] TakeOffSets { get; set; }

    /// <summary>
    /// This is passed in by the caller, not derived from TakeOffSets.
    /// </summary>
    public bool HasTakeOffSets { get; set; }
}
