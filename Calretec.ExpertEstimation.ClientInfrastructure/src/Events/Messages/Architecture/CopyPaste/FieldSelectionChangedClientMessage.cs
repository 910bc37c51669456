/*
 * Signals a field selection change. It carries only the scope id passed to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.CopyPaste
{
    public class FieldSelectionChangedClientMessage : ScopedClientMessageBase
    {
        public FieldSelectionChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
