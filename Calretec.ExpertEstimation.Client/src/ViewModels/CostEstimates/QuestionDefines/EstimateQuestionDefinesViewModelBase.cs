/*
 * Holds the defines of one estimate owner in Items, loading them through the subclass's
 * GetQuestionDefines in Initialize and again whenever editing ends. Actions reach the list only
 * through the broker. A QuestionDefinesClientRequest gets the live Items and the VersionHash they
 * were loaded with. A ChangeIsEditingClientRequest either locks the owner to start editing or
 * unlocks and reloads. Changes of focus or selection are republished through PublishGridSelection,
 * and each real change of IsEditing is announced with an IsEditingChangedClientMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuestionDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines
{
    /// <summary>
    /// The question defines of an estimate: loaded from the server, edited under the lock of the
    /// estimate's owner (its record id) and saved by the screen's save action, which asks this
    /// screen for them; cancelling reloads them from the server.
    /// </summary>
    public abstract class EstimateQuestionDefinesViewModelBase : ViewModel,
        IHaveALockRecordId,
        ICanBeLocked,
        IHandle<QuestionDefinesClientRequest>,
        IHandle<ChangeIsEditingClientRequest>
    {
        /// <summary>
        /// Builds each define view model with this screen's LockScope, so the defines share its
        /// scope.
        /// </summary>
        private readonly QuestionDefineViewModel.Factory _questionDefineFactory;
        private bool _isEditing;
        private QuestionDefineViewModel _focusedItem;

        protected EstimateQuestionDefinesViewModelBase(Guid lockRecordId,
            IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            QuestionDefineViewModel.Factory questionDefineFactory,
            IViewModelLockBehaviour viewModelLockBehaviour)
            : base(clientEventBroker, securityProvider)
        {
            _questionDefineFactory = questionDefineFactory;
            ViewModelLockBehaviour = viewModelLockBehaviour;
            LockRecordId = lockRecordId;
            // Adding or removing selected defines republishes the selection, just as setting
            // FocusedItem does, so listeners get the selection, the focused define and Items
            // together.
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        protected IViewModelLockBehaviour ViewModelLockBehaviour { get; }

        public BindableCollectionEx<QuestionDefineViewModel> Items { get; } = new BindableCollectionEx<QuestionDefineViewModel>(true);

        /// <summary>
        /// The grid's focused define (its CurrentItem) and selected defines (its SelectedItems): the
        /// selection the screen's actions follow.
        /// </summary>
        public QuestionDefineViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                PublishSelection();
            }
        }

        public BindableCollectionEx<QuestionDefineViewModel> SelectedItems { get; } = new BindableCollectionEx<QuestionDefineViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        public int VersionHash { get; private set; }

        public Guid LockRecordId { get; private set; }

        public void SetLockRecordId(Guid lockRecordId)
        {
            LockRecordId = lockRecordId;
        }

        public bool IsLocked { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(nameof(IsLocked));
        }

        public string LockedBy { get; private set; }

        public void SetLockedBy(string lockedBy)
        {
            LockedBy = lockedBy;
            NotifyOfPropertyChange(nameof(LockedBy));
        }

        public bool IsEditing
        {
            get => _isEditing;
            protected set
            {
                // Setting the same value again sends neither a property change nor an
                // IsEditingChanged message.
                if (_isEditing == value) return;
                _isEditing = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            }
        }

        /// <summary>
        /// The estimate's question defines as the server holds them.
        /// </summary>
        protected abstract QuestionDefineListDto GetQuestionDefines();

        /// <summary>
        /// Tells the screen's actions the state of the estimate's owner, once loaded.
        /// </summary>
        protected abstract void PublishParentState();

        public override IEnumerable<IResult> Initialize()
        {
            // Only after a successful load is the lock behaviour attached, the owner's state
            // published and the screen marked ready, in that order.
            yield return AsyncTask.For(LoadQuestionDefines, true).OnSuccess(() =>
            {
                ViewModelLockBehaviour.Attach(this);
                PublishParentState();

                IsReady = true;
            }).WithBusyMessage("Loading Question Defines");
        }

        private void LoadQuestionDefines()
        {
            var questionDefines = GetQuestionDefines();

            // A null response or null list gives no defines; the rest are sorted by OrderNumber
            // and built with this screen's LockScope before the UI is touched.
            var items = (questionDefines?.QuestionDefines ?? new List<QuestionDefineDto>())
                .OrderBy(d => d.OrderNumber)
                .Select(d => _questionDefineFactory(LockScope, d))
                .ToArray();

            // Caliburn's Execute.OnUIThread sets VersionHash and the bound Items on the UI thread
            // together, so a later save sends the hash that matches the shown defines.
            Execute.OnUIThread(() =>
            {
                // With no list from the server the hash falls back to 0.
                VersionHash = questionDefines?.VersionHash ?? 0;
                Items.ReplaceWith(items);
            });
        }

        public void Handle(QuestionDefinesClientRequest message)
        {
            // The live collection is handed over, not a copy, so the save action sees the user's
            // unsaved edits.
            message.Items = Items;
            message.VersionHash = VersionHash;
            message.IsHandled = true;
        }

        /// <summary>
        /// Editing takes the owner's lock; cancel and save give it back and show the defines as the
        /// server holds them.
        /// </summary>
        public void Handle(ChangeIsEditingClientRequest message)
        {
            // The request is marked handled first, so it counts as answered even when locking
            // fails below.
            message.IsHandled = true;
            if (message.Reason == ChangeIsEditingReason.StartEdit)
            {
                // If the lock cannot be taken, IsEditing stays false and only the error is shown.
                if (!ViewModelLockBehaviour.Lock())
                {
                    Alert.OfError(DisplayName, "The question defines could not be locked for editing: they are being edited by another user.");
                    return;
                }

                IsEditing = true;
                return;
            }

            // Any reason other than StartEdit unlocks, leaves editing and reloads from the server,
            // which drops unsaved changes in Items. After a save, the reload shows what the server
            // now holds.
            ViewModelLockBehaviour.Unlock();
            IsEditing = false;
            LoadQuestionDefines();
        }
    }
}
