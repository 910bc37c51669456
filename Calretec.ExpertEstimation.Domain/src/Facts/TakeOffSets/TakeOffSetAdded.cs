using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;

using System;
using Interfaces;

/// <summary>
///     This fact is raised when new take-off sections (TakeOffSet) have been added to a take-off section (TakeOffSet).
/// </summary>
public class TakeOffSetAdded : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffSetAdded" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in.</param>
    /// <param name="takeOffSet">The take-off set that has been added. You can access its unique id via the <see cref="ITakeOffSet.Id" /> property.</param>
    public TakeOffSetAdded(Guid projectId, ITakeOffSet takeOffSet, bool hasTakeOffSets) : base(projectId)
    {
        // hasTakeOffSets is stored as supplied by the caller; this fact does not derive it from
        // the set.
        TakeOffSet = takeOffSet;
        HasTakeOffSets = hasTakeOffSets;
    }

    public ITakeOffSet TakeOffSet { get; set; }

    /// <summary>
    /// This flag is taken from the caller and is not checked against the project.
    /// </summary>
    public bool HasTakeOffSets { get; set; }
}
