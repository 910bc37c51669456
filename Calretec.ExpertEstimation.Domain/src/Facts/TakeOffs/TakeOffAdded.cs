using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffs;

using System;
using Interfaces;

/// <summary>
///     This fact is raised when new take-offs (TakeOffs) have been added to a take-off set (TakeOffSet).
/// </summary>
public class TakeOffAdded : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TakeOffAdded" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in.</param>
    /// <param name="takeOffLine">The take-off that has been added. You can access its unique id via the <see cref="ITakeOffLine.Id" /> property.</param>
    /// <param name="takeOffSetId">The id of the take-off set this take-off was added to.</param>
    public TakeOffAdded(Guid projectId, ITakeOffLine takeOffLine, Guid takeOffSetId) : base(projectId)
    {
        // The line is stored as a reference; it is not copied.
        TakeOffLine = takeOffLine;
        TakeOffSetId = takeOffSetId;
    }

    /// <summary>
    ///     The take-off that has been added.
    /// </summary>
    public ITakeOffLine TakeOffLine { get; private set; }

    /// <summary>
    ///     The id of the take-off set this take-off was added to.
    /// </summary>
    public Guid TakeOffSetId { get; private set; }
}
