/*
 * Keeps a registry of undoable operations keyed by their Id, and every read and change happens
 * under one lock. Operations are added once, then undone once and dropped, or purged in bulk for a
 * client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <remarks>In a real world implementation you'd implement regular culling of the registry of undoable operations</remarks>
    /// <seealso cref="Calretec.ExpertEstimation.Domain.Interfaces.IUndoableOperationManager" />
    public class UndoableOperationManager : IUndoableOperationManager
    {
        private readonly object _operationsLock = new object();
        private readonly IDictionary<Guid, IUndoableOperation> _operations = new ConcurrentDictionary<Guid, IUndoableOperation>();

        public void Add(IUndoableOperation operation)
        {
            if (operation == null) throw new ArgumentNullException("operation");

            lock (this._operationsLock)
            {
                // A second operation with an Id that is already registered is ignored, and the
                // first one stays.
                if (!this._operations.ContainsKey(operation.Id))
                {
                    this._operations.Add(operation.Id, operation);
                }
            }
        }

        public bool Undo(Guid undoableOperationId)
        {
            lock (this._operationsLock)
            {
                if (!this._operations.ContainsKey(undoableOperationId)) throw new InvalidOperationException("Operation with ID " + undoableOperationId + " is not registered with the undoable operation manager");

                // The undo runs while the lock is held, so other Add, Undo and Purge calls wait
                // for it. If Undo throws, the entry is not removed.
                var success = this._operations[undoableOperationId].Undo();
                this._operations.Remove(undoableOperationId);
                return success;
            }
        }

        public void Purge(int clientId)
        {
            lock (this._operationsLock)
            {
                // ToArray copies the matching entries before any removal, so the dictionary is
                // never changed while it is being enumerated. If no entry matches, nothing
                // happens.
                foreach (var op in this._operations.Where(o => o.Value.ClientId == clientId).ToArray())
                {
                    this._operations.Remove(op.Key);
                }
            }
        }

    }
}
