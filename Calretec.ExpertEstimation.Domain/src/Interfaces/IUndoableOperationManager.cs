using System;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// Singleton service that manages UndoableOperation instances.
    /// </summary>
    public interface IUndoableOperationManager
    {
        /// <summary>
        /// Adds a new IUndoableOperation.
        /// </summary>
        /// <param name="operation"></param>
        void Add(IUndoableOperation operation);

        /// <summary>
        /// <para>
        /// Undoes an operation that was added.
        /// </para>
        /// <para>
        /// After successfully undoing an operation a new IUndoableOperation instance is added that represents the undo. So when you undo an operation
        /// you will get it back, because the undo that was done has been undone. The operation will not be returned again since the IUndoableOperation
        /// object doesn't track the fact that it has been undone (this is why the opertion that was undone is added back in).
        /// </para>
        /// </summary>
        /// <param name="undoableOperationId"></param>
        /// <returns>A boolean indicating success</returns>
        bool Undo(Guid undoableOperationId);

        /// <summary>
        /// Removes all existing operations for a given client.
        /// </summary>
        /// <param name="clientId"></param>
        void Purge(int clientId);
    }
}
