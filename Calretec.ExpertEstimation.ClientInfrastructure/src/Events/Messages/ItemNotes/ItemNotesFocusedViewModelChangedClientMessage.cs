/*
 * Scoped message naming the view model that now has item-notes focus. scopeId goes to the scoped
 * base class, and the focused view model, typed by the ISupportItemNotes interface, is stored with
 * a public setter.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNotesFocusedViewModelChangedClientMessage : ScopedClientMessageBase
    {
        public ExpertEstimation.ClientInfrastructure.Interfaces.ISupportItemNotes FocusedViewModel { get; set; }

        public ItemNotesFocusedViewModelChangedClientMessage(Guid scopeId, ExpertEstimation.ClientInfrastructure.Interfaces.ISupportItemNotes focusedViewModel)
            : base(scopeId)

        {
            FocusedViewModel = focusedViewModel;
        }
    }
}
