/*
 * Shows, in a docked panel, the notes linked to all selected items of the focused cost-schedule
 * tab, and saves edits to them. Tab, selection and item-change messages lead to
 * RefreshDisplayedNotes, which intersects the note ids linked to each selected item and reloads
 * only when that set changes. Rich-text edits live in SelectedItemNoteContent, apart from the
 * note's Content, and RtfContentChanged marks them as begun. UpdateNote saves them on request, or
 * when the user leaves an edited note and answers Yes. Grid cell edits open an edit through
 * DataBehaviour in BeginningEdit, and CellEditEnded writes them through the strategy matching the
 * column's ItemNoteFields value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Behaviors;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.ItemNotes;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ItemNotes;

namespace Calretec.ExpertEstimation.Client.ViewModels.ItemNotes
{
    /// <summary>
    /// Docked panel showing the notes linked to every selected item of the focused cost-schedule
    /// tab. It saves rich-text edits through the update strategy registered for
    /// ItemNoteFields.NoteContent.
    /// </summary>
    [ViewId("14C3F8B3-CDC1-4C2D-BBE6-DA06D9304F5E")]
    public class ItemNotesViewModel
        : SupportingViewModel,
            IAmAToolWindowWithActions,
            IAmASingleInstance,
            IDataBehaviorConsumer,
            IHaveActivationContext,
            IHandle<TabActivatedClientMessage>,
            IHandle<TabDeactivatedClientMessage>,
            IHandle<SelectedItemNoteIdsClientRequest>,
            IHandle<ItemNoteLinksChangedClientMessage>,
            IHandle<ItemNoteTitlesUpdatedClientMessage>,
            IHandle<ItemNoteContentsUpdatedClientMessage>,
            IHandle<SelectionChangedClientMessage<DirectCostScheduleItemViewModel>>,
            IHandle<SelectionChangedClientMessage<OverheadCostScheduleItemViewModel>>,
            IHandle<SaveSelectedItemNoteClientRequest>,
            IHandle<DirectCostScheduleItemsChangedClientMessage>,
            IHandle<OverheadCostScheduleItemsChangedClientMessage>
    {
        /// <summary>
        /// Strategies are chosen by metadata: FieldType must be typeof(ItemNoteFields) and Field
        /// must contain the edited flag. The first match in enumeration order is used by both
        /// UpdateNote and CellEditEnded.
        /// </summary>
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        private readonly IItemNotesProvider _itemNotesProvider;
        private readonly IModalDialogProvider _modalDialogProvider;
        /// <summary>
        /// Placeholder note built from an empty DTO. It is the selection until a refresh replaces
        /// it, and UpdateNote refuses to save it.
        /// </summary>
        private readonly ItemNoteViewModel _stubItemNote = new ItemNoteViewModel(new ItemNoteModel(new ExpertEstimation.Dtos.ItemNotes.ItemNoteDto()));
        /// <summary>
        /// Cell value captured in BeginningEdit; CellEditEnded compares against it and passes it on
        /// as the old value.
        /// </summary>
        private object _previousValue;
        private ItemNoteViewModel _selectedItemNote;
        private bool _hasEditBegun;
        /// <summary>
        /// Set on every selection change, so the next RtfContentChanged, raised as the editor loads
        /// the new note's text, is not counted as a user edit.
        /// </summary>
        private bool _selectedItemNoteChanged;
        /// <summary>
        /// Tab whose selected items drive the list. It is null until a tab supporting notes is
        /// found, and it is cleared when a tab without note support activates.
        /// </summary>
        private ISupportItemNotes _focusedViewModel;
        private NoLockingDataBehavior dataBehaviour;
        /// <summary>
        /// Editor buffer for the selected note's text, kept apart from the note's Content;
        /// CanSaveItemNote compares the two.
        /// </summary>
        private string selectedItemNoteContent;

        public ItemNotesViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            Func<IDataBehaviorConsumer, ViewModels.Behaviors.NoLockingDataBehavior> dataBehaviourFactory,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            IItemNotesProvider itemNotesProvider,
            IModalDialogProvider modalDialogProvider,
            Guid triggeredLockScope,
            IActivationContext activationContext = null)
            : base(clientEventBroker, securityProvider)
        {
            this.ActivationContext = activationContext;
            _updateStrategies = updateStrategies;
            _itemNotesProvider = itemNotesProvider;
            _modalDialogProvider = modalDialogProvider;
            this.ItemNotes = new BindableCollectionEx<ItemNoteViewModel>(true);
            // The factory receives this instance as its consumer.
            this.DataBehaviour = dataBehaviourFactory.Invoke(this);
            this.LockScope = triggeredLockScope;

            _focusedViewModel = null;
            // Assigned to the field directly, so construction raises no save prompt, no
            // notifications and no SelectedItemNoteChangedClientMessage.
            _selectedItemNote = _stubItemNote;
        }
        public IActivationContext ActivationContext { get; }

        public DockingState InitialDockState => DockingState.Bottom;

        public double? DefaultHeight => 400;

        public double? DefaultWidth => null;

        public bool ShowBorder => true;

        public override string DisplayName => "Notes";
        public BindableCollectionEx<ItemNoteViewModel> ItemNotes { get; }

        public NoLockingDataBehavior DataBehaviour
        {
            get => this.dataBehaviour;
            set
            {
                if (ReferenceEquals(this.dataBehaviour, value))
                {
                    return;
                }

                this.dataBehaviour = value;
                this.NotifyOfPropertyChange(nameof(this.DataBehaviour));
            }
        }

        [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "Reviewed")]
        public bool CanEditNoteContent => this.IsReady && this.SelectedItemNote is not null;

        /// <summary>
        /// Saving needs an edit reported by RtfContentChanged and buffer text that differs from the
        /// stored Content. Typing and then restoring the original text makes this false again.
        /// </summary>
        public bool CanSaveItemNote => this.SelectedItemNote is not null && this.HasEditBegun && this.SelectedItemNoteContent != this.SelectedItemNote.Content;

        /// <summary>
        ///     Gets or sets the <see cref="SelectedItemNote" />.
        /// </summary>
        public ItemNoteViewModel SelectedItemNote
        {
            get => this._selectedItemNote;

            set
            {
                if (ReferenceEquals(this._selectedItemNote, value))
                {
                    return;
                }

                // Leaving a non-null selection with unsaved edits goes through the save prompt.
                // Cancel keeps the current note and its edited text.
                if (this._selectedItemNote is not null && this.CanSaveItemNote && !this.AttemptSaveAndContinueChange())
                {
                    return;
                }

                // The buffer is cleared only after the prompt, because UpdateNote reads both
                // SelectedItemNote and SelectedItemNoteContent from the note being left.
                this.SelectedItemNoteContent = null;

                this._selectedItemNote = value;
                this.NotifyOfPropertyChange(nameof(this.CanEditNoteContent));
                this.NotifyOfPropertyChange(nameof(this.CanSaveItemNote));
                this.NotifyOfPropertyChange(nameof(this.SelectedItemNote));

                // Set even when the new value is null, so the next editor change is still
                // swallowed.
                this._selectedItemNoteChanged = true;
                this.HasEditBegun = false;

                // Published with a null id when the selection is cleared.
                this.ClientEventBroker.PublishClientMessage(new SelectedItemNoteChangedClientMessage(this.LockScope, this._selectedItemNote?.Id));

                if (this._selectedItemNote is null)
                {
                    return;
                }

                // The buffer is loaded after HasEditBegun was reset, which keeps CanSaveItemNote
                // false until the user edits.
                this.SelectedItemNoteContent = this._selectedItemNote.Content;
                this.NotifyOfPropertyChange(() => this.SelectedItemNoteContent);
                this.NotifyOfPropertyChange(() => this.CanEditNoteContent);
                this.NotifyOfPropertyChange(() => this.SelectedItemNote);
            }
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Reviewed")]
        private bool AttemptSaveAndContinueChange()
        {
            // Yes saves and then allows the change, No allows it and drops the edited text, and
            // Cancel blocks it. UpdateNote's result is ignored, and an exception from it
            // propagates out of the SelectedItemNote setter before the selection changes.
            MessageBoxResult result = this._modalDialogProvider.ShowMessageBox(
                "The currently selected Item Note has un-saved changes. Would you like to save these?",
                "Un-saved Item Note",
                MessageBoxButton.YesNoCancel);

            if (result == MessageBoxResult.Cancel)
            {
                return false;
            }

            if (result == MessageBoxResult.Yes)
            {
                this.UpdateNote();
            }

            return true;
        }

        public string SelectedItemNoteContent
        {
            get => this.selectedItemNoteContent;
            set
            {
                if (string.Equals(this.selectedItemNoteContent, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.selectedItemNoteContent = value;
                this.NotifyOfPropertyChange(nameof(this.CanSaveItemNote));
                this.NotifyOfPropertyChange(nameof(this.SelectedItemNoteContent));
            }
        }
        public bool HasEditBegun
        {
            get => this._hasEditBegun;
            set
            {
                if (this._hasEditBegun == value)
                {
                    return;
                }

                this._hasEditBegun = value;
                this.NotifyOfPropertyChange(nameof(this.CanSaveItemNote));
                this.NotifyOfPropertyChange(nameof(this.HasEditBegun));
                this.NotifyOfPropertyChange(() => this.CanSaveItemNote);
            }
        }

        public override IEnumerable<IResult> Initialize()
        {
            // Iterator body: the refresh and IsReady run only when the caller enumerates the
            // results.
            this.RefreshDisplayedNotes();

            this.IsReady = true;

            yield break;
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Reviewed")]
        private bool UpdateNote()
        {
            // Nothing is saved when there is no selection or when the placeholder note is
            // selected.
            if (this.SelectedItemNote is null || ReferenceEquals(this.SelectedItemNote, this._stubItemNote))
            {
                return false;
            }

            Meta<IUpdateStrategy, IUpdateMetadata> updateStrategy = this._updateStrategies.FirstOrDefault(m =>
                m.Metadata.FieldType == typeof(ItemNoteFields) && m.Metadata.Field.HasFlag(ItemNoteFields.NoteContent));

            if (updateStrategy is null)
            {
                throw new ExpertEstimationException($@"Update Strategy not found for property {ItemNoteFields.NoteContent}");
            }

            // The buffer is sent as the new value and the note's Content as the old one, each in a
            // one-element array matching the single item.
            updateStrategy.Value.Execute(this.LockScope, new object[] { this.SelectedItemNote }, ItemNoteFields.NoteContent, new object[] { this.SelectedItemNoteContent }, new object[] { this.SelectedItemNote.Content }); // Using a seperate field as binding lags behind causing buggy bahaviour otherwise
            // A null property name refreshes every binding on the note row.
            this.SelectedItemNote.NotifyOfPropertyChange(null);

            return true;
        }

        [SuppressMessage("ApiDesign", "RS0030:Do not use banned APIs", Justification = "Reviewed")]
        public void BeginningEdit(ShowingEditorEventArgsBase e)
        {
            // Only editor-showing events on a note row are handled.
            if (e is not ShowingEditorEventArgs eventArgs || eventArgs.Row is not ItemNoteViewModel itemVm)
            {
                return;
            }

            TaskHelpers.RunAndCatchExceptions(() =>
            {
                // A failed begin is followed by EndEdit. Either way the editor still opens and
                // _previousValue is recorded below.
                if (!this.DataBehaviour.TryBeginEditing(new[] { itemVm.Id }, false))
                {
                    this.DataBehaviour.EndEdit();
                }
            });

            this._previousValue = e.Value;
        }

        public IEnumerable<IResult> CellEditEnded(EditorEventArgs e)
        {
            if (e.Row is not ItemNoteViewModel noteViewModel)
            {
                yield break;
            }

            string fieldName = e.Column.FieldName;
            object value = e.Value;

            // object == compares references, so only the same instance or two nulls count as
            // unchanged and end without a write.
            if (this._previousValue == value)
            {
                yield break;
            }

            // The column's FieldName must name an ItemNoteFields member: "NoteContent" parses to
            // ItemNoteFields.NoteContent, and a name matching no member throws.
            if (!Enum.TryParse(fieldName, out ItemNoteFields field))
            {
                throw new ExpertEstimationException("Unable to detect property being modified.");
            }

            Meta<IUpdateStrategy, IUpdateMetadata> updateStrategy = this._updateStrategies.FirstOrDefault(m =>
                m.Metadata.FieldType == field.GetType() && m.Metadata.Field.HasFlag(field));

            if (updateStrategy is null)
            {
                throw new ExpertEstimationException($@"Update Strategy not found for property {field}");
            }

            // If Execute throws, EndEdit below is not reached.
            updateStrategy.Value.Execute(this.LockScope, new object[] { noteViewModel }, field, new[] { value }, new[] { this._previousValue });
            this.DataBehaviour.EndEdit();

            yield break;
        }

        public IEnumerable<IResult> LoadDataChanges(Guid[] toRefresh)
        {
            // Yields one result that runs an empty action while showing the loading message.
            yield return AsyncTask
                .For((() => { }), true)
                .WithBusyMessage(Properties.Resources.LoadingCostScheduleItemMessage);
        }

        private void HandleSelectionChanged(IEnumerable<IHaveItemNoteLinks> selectedItems)
        {
            // An empty selection keeps the current list. Otherwise the items are not read further,
            // because RefreshDisplayedNotes takes the selection from the focused tab.
            if (selectedItems.IsNullOrEmpty())
            {
                return;
            }

            this.RefreshDisplayedNotes();
        }

        private Guid[] _currentNoteIds;
        private void RefreshDisplayedNotes()
        {
            // With no focused tab yet, the panel asks for one; an unanswered request or a null
            // answer empties the list.
            if (this._focusedViewModel is null)
            {
                ItemNotesSupportedViewModelClientRequest request = new ItemNotesSupportedViewModelClientRequest(this.LockScope);
                this.ClientEventBroker.PublishClientRequest(request, true);

                if (!request.IsHandled || request.SupportedViewModel is null)
                {
                    this.ItemNotes.Clear();
                    this.SelectedItemNote = null;
                    return;
                }

                this._focusedViewModel = request.SupportedViewModel;
                // Listeners are told about the newly adopted tab.
                this.ClientEventBroker.PublishClientMessage(new ItemNotesFocusedViewModelChangedClientMessage(this.LockScope, this._focusedViewModel));
            }

            IDictionary<Guid, IEnumerable<Guid>> notesPerSelectedItemId = this._focusedViewModel.GetLinkedNoteIdsBySelectedItemId();
            // Keeps only the note ids linked to every selected item. Example: item A links {n1,
            // n2} and item B links {n2, n3}; SelectMany and Distinct give n1, n2, n3, and the All
            // filter keeps n2 alone. With no selected items the array is empty.
            Guid[] ids = notesPerSelectedItemId
                .SelectMany(i => i.Value)
                .Distinct()
                .Where(id => notesPerSelectedItemId.All(itemNotes => itemNotes.Value.Contains(id)))
                .ToArray();

            // An unchanged id set returns early, so the current selection and any unsaved edit
            // stay as they are.
            if (ids.IsEquivalentTo(this._currentNoteIds, (guid, guid1) => guid == guid1))
            {
                return;
            }

            this._currentNoteIds = ids;

            IEnumerable<ItemNoteModel> result = this._itemNotesProvider.GetItemNotesById(this._currentNoteIds);

            this.ItemNotes.Clear();
            // Clearing the selection can raise the save prompt. On Cancel the previous note stays
            // selected and the first-note fallback below does not run.
            this.SelectedItemNote = null;
            this.ItemNotes.AddRange(result.Select(model => new ItemNoteViewModel(model)).ToArray());

            // Otherwise the first loaded note is selected, which loads its text into the buffer.
            if (this.ItemNotes.Any() && this.SelectedItemNote is null)
            {
                this.SelectedItemNote = this.ItemNotes.First();
            }
        }

        protected override ViewModel GetFocusedViewModel()
        {
            // Null when no tab is focused or the focused tab is not a ViewModel.
            return this._focusedViewModel as ViewModel;
        }

        #region IHandle

        public void Handle(TabActivatedClientMessage clientMessage)
        {
            // Activating this panel or the tab already focused changes nothing.
            if (ReferenceEquals(clientMessage.ViewModel, this) || ReferenceEquals(clientMessage.ViewModel, this._focusedViewModel))
            {
                return;
            }

            this.ItemNotes.Clear();
            this.SelectedItemNote = null;

            // Resetting _currentNoteIds makes the next refresh reload even if the new tab's common
            // note ids equal the old ones.
            this.LockScope = Guid.Empty;
            this._currentNoteIds = null;

            this._focusedViewModel = clientMessage.ViewModel as ISupportItemNotes;

            if (this._focusedViewModel is not null)
            {
                this.LockScope = clientMessage.ViewModel.LockScope;
            }

            // Also published when the new tab has no note support, in which case it carries
            // Guid.Empty and a null view model.
            this.ClientEventBroker.PublishClientMessage(new ItemNotesFocusedViewModelChangedClientMessage(this.LockScope, this._focusedViewModel));

            if (this._focusedViewModel is null)
            {
                return;
            }

            this.LockScope = clientMessage.ViewModel.LockScope;

            // _focusedViewModel is set now, so the refresh skips the supported-view-model request.
            this.RefreshDisplayedNotes();
        }

        [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "Reviewed")]
        public void Handle(TabDeactivatedClientMessage clientMessage)
        {
        }

        public void Handle(ItemNoteLinksChangedClientMessage message)
        {
            if (this._focusedViewModel is null)
            {
                return;
            }

            // The keys are the ids of the items currently selected in the focused tab; a refresh
            // happens only when a changed item is one of them.
            HashSet<Guid> focusedItemIds = this._focusedViewModel.GetLinkedNoteIdsBySelectedItemId().Keys.ToHashSet();
            if (message.ItemIdsUpdated.Any(id => focusedItemIds.Contains(id)))
            {
                this.RefreshDisplayedNotes();
            }
        }

        public void Handle(SelectedItemNoteIdsClientRequest message)
        {
            // Any non-null selection is reported, including the placeholder note set by the
            // constructor.
            message.IsHandled = true;

            message.SelectItemNoteIds = this.SelectedItemNote is not null ? new[] { this.SelectedItemNote.Id } : Array.Empty<Guid>();
        }

        public void Handle(ItemNoteTitlesUpdatedClientMessage message)
        {
            // Each matching row refreshes all its bindings; SelectedItemNoteContent is left as it
            // is.
            foreach (ItemNoteViewModel viewModel in this.ItemNotes.Where(i => message.UpdatedIds.Contains(i.Id)))
            {
                viewModel.NotifyOfPropertyChange(null);
            }
        }
        public void Handle(ItemNoteContentsUpdatedClientMessage message)
        {
            // Same as for titles: matching rows refresh every binding, and the editor buffer is
            // not reloaded.
            foreach (ItemNoteViewModel viewModel in this.ItemNotes.Where(i => message.UpdatedIds.Contains(i.Id)))
            {
                viewModel.NotifyOfPropertyChange(null);
            }
        }

        public IEnumerable<IResult> RtfContentChanged(object e)
        {
            // The first change after a selection switch comes from loading the new note and is
            // skipped; later changes mark an edit as begun. As an iterator, this runs only when
            // enumerated.
            if (this._selectedItemNoteChanged)
            {
                this._selectedItemNoteChanged = false;
                yield break;
            }

            this.HasEditBegun = true;
        }

        public void Handle(SaveSelectedItemNoteClientRequest message)
        {
            // Marked handled even when another note is named; only a request for the selected
            // note's id saves.
            message.IsHandled = true;

            if(this.SelectedItemNote == null || !this.SelectedItemNote.Id.Equals(message.SelectedNoteIdToSave))
            {
                return;
            }

            this.UpdateNote();
        }

        /// <summary>
        /// Direct and overhead selection changes take the same path.
        /// </summary>
        public void Handle(SelectionChangedClientMessage<DirectCostScheduleItemViewModel> clientMessage) => this.HandleSelectionChanged(clientMessage.SelectedItems);
        public void Handle(SelectionChangedClientMessage<OverheadCostScheduleItemViewModel> clientMessage) => this.HandleSelectionChanged(clientMessage.SelectedItems);
        /// <summary>
        /// Item changes refresh without the empty-selection check.
        /// </summary>
        public void Handle(DirectCostScheduleItemsChangedClientMessage message) => this.RefreshDisplayedNotes();
        public void Handle(OverheadCostScheduleItemsChangedClientMessage message) => this.RefreshDisplayedNotes();
        #endregion
    }
}
