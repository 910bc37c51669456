using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.UndoSteps;

/// <summary>
///     Represents an operation that can be undone.
/// </summary>
public abstract class UndoableOperationStep : IUndoableOperationStep
{
    /// <summary>
    ///     Creates a new instance of the <see cref="UndoableOperationStep" /> class.
    /// </summary>
    protected UndoableOperationStep(IUnitOfWork unitOfWork)
    {
        // Steps that write use this unit of work to fetch aggregates for writing and to schedule
        // recalculations, so their changes commit together.
        UnitOfWork = unitOfWork;
    }

    /// <summary>
    ///     Gets the unit of work, providing access to repositories for resources.
    /// </summary>
    protected IUnitOfWork UnitOfWork { get; }

    /// <summary>
    ///     Performs the undoable operation.
    /// </summary>
    /// <param name="context">Undo context</param>
    /// <returns>
    ///     true if the operation is successful, false if not
    /// </returns>
    public abstract bool Execute(UndoContext context);
}
