namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffs;

using System;

/// <summary>
///     This fact is raised when the new unit list for take-offs has been updated.
/// </summary>
public class TakeOffUnitsUpdated : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffUnitsUpdated" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in.</param>
    public TakeOffUnitsUpdated(Guid projectId, string[] addedUnits, string[] removedUnits) : base(projectId)
    {
        // Both arrays are stored exactly as passed in and may be null or empty.
        AddedUnits = addedUnits;
        RemovedUnits = removedUnits;
    }

    /// <summary>
    /// Units that were added to the take-off unit list.
    /// </summary>
    public string[] AddedUnits { get; private set; }

    /// <summary>
    /// Units that were removed from the take-off unit list.
    /// </summary>
    public string[] RemovedUnits { get; private set; }
}
