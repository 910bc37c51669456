/*
 * Passes the scope identifier to ScopedClientMessageBase and stores whether paste can execute. The
 * flag is fixed at construction by its getter-only property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class PasteCanExecuteChangedScopedClientMessage : ScopedClientMessageBase
    {
        public PasteCanExecuteChangedScopedClientMessage(Guid scopeId, bool canExecute) 
            : base(scopeId)
        {
            CanExecute = canExecute;
        }

        public bool CanExecute { get; }
    }
}
