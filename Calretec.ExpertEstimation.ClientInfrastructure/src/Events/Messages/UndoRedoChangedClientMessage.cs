/*
 * Scoped message carrying whether undo and redo are currently available; both flags stay publicly
 * settable after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class UndoRedoChangedClientMessage : ScopedClientMessageBase
    {
        public UndoRedoChangedClientMessage(Guid scopeId, bool canUndo, bool canRedo) : base(scopeId)
        {
            CanUndo = canUndo;
            CanRedo = canRedo;
        }

        public bool CanUndo { get; set; }

        public bool CanRedo { get; set; }
    }
}
