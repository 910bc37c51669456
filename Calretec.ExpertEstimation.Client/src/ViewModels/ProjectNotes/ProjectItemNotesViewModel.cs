/*
 * Shows the item notes from the provider and reports which note has focus. Each focus change
 * publishes two messages: a selection-changed message with all items attached, and a
 * ProjectItemNoteSelectedClientMessage carrying the note's id. PopulateData rebuilds the list and
 * tries to keep the same note focused, and a notes-added message runs it again.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectNotes
{
    /// <summary>
    /// The project's item notes, from the item notes provider and read again when notes are added; the focused note is the one its remove action removes (ProjectItemNoteSelectedClientMessage).
    /// </summary>
    [ViewId(ViewIdReference.ProjectItemNotesViewModelViewId)]
    public class ProjectItemNotesViewModel : ViewModel, IHandle<ItemNotesAddedClientMessage>
    {
        private readonly IItemNotesProvider _itemNotesProvider;
        private ItemNoteViewModel _focusedItem;

        public ProjectItemNotesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IItemNotesProvider itemNotesProvider)
            : base(clientEventBroker, securityProvider)
        {
            _itemNotesProvider = itemNotesProvider;
            DisplayName = "Project Notes";
            Items = new BindableCollectionEx<ItemNoteViewModel>();
        }

        public BindableCollectionEx<ItemNoteViewModel> Items { get; }

        public ItemNoteViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                // There is no equality check, so assigning the same note still publishes both
                // messages, and reassigning after a reload announces the focus again.
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<ItemNoteViewModel>(LockScope,
                    value == null ? Array.Empty<ItemNoteViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
                // When nothing is focused, as on an empty list, Guid.Empty is sent, which leaves
                // the remove action disabled.
                ClientEventBroker.PublishClientMessage(new ProjectItemNoteSelectedClientMessage(LockScope, value?.Id ?? Guid.Empty));
            }
        }

        public override void PopulateData()
        {
            Items.ReplaceWith(_itemNotesProvider.Notes.Select(note => new ItemNoteViewModel(note)).ToArray());
            // _focusedItem still holds the note focused before the reload. If its id is listed
            // again, that new item gets focus; otherwise the first item does, or null when there
            // are no notes.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(ItemNotesAddedClientMessage message)
        {
            // Reloads everything, so the focus check in PopulateData keeps the current note after
            // notes are added.
            PopulateData();
        }
    }
}
