/*
 * Declares one step of an undoable operation, run against an UndoContext and reporting a bool
 * result.
 */
namespace Calretec.ExpertEstimation.Domain.UndoSteps
{
    public interface IUndoableOperationStep
    {
        bool Execute(UndoContext context);
    }
}
