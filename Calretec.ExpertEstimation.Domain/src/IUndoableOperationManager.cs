/*
 * An undoable operation gathers typed steps through Include callbacks that capture state, then
 * undoes them, with a reversible order. The manager adds operations, undoes one by id and purges
 * per client.
 */
using System;

namespace Calretec.ExpertEstimation.Domain
{
    public interface IUndoableOperation
    {
        Guid Id { get; }

        int ClientId { get; }

        bool HasSteps { get; }

        bool ReverseUndoOrder { get; set; }

        void Include<T>(Action<T> stateCapturer) where T : UndoSteps.IUndoableOperationStep;

        bool Undo();
    }

    public interface IUndoableOperationManager
    {
        void Add(IUndoableOperation operation);

        bool Undo(Guid undoableOperationId);

        void Purge(int clientId);
    }
}
