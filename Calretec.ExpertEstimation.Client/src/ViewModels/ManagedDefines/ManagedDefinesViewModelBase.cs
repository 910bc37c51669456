using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// A managed defines screen: the defines of one cost estimate in a grid. Editing locks the
    /// record the subclass names; save sends the whole list to the server, cancel reloads it.
    /// The ribbon actions reach the rows through ManagedDefinesClientRequest. Opened from the
    /// estimate that holds the record's lock, the screen edits under that lock (its parent's
    /// scope), which the estimate leaves to it if closed first; any other holder refuses the edit.
    /// </summary>
    public abstract class ManagedDefinesViewModelBase : ViewModel, IHaveAParentLockScope,
        IHandle<ManagedDefinesClientRequest>,
        IHandle<SaveManagedDefinesClientRequest>,
        IHandle<ChangeIsEditingClientRequest>,
        IHandle<AnySharedSubItemClientRequest>
    {
        private readonly ILockManager _lockManager;
        private readonly ManagedDefineViewModel.Factory _managedDefineFactory;
        private LockDto _editLock;
        private int _versionHash;
        private bool _isEditing;
        private ManagedDefineViewModel _focusedItem;

        protected ManagedDefinesViewModelBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory)
            : base(clientEventBroker, securityProvider)
        {
            _lockManager = lockManager;
            _managedDefineFactory = managedDefineFactory;
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        public BindableCollectionEx<ManagedDefineViewModel> Items { get; } = new BindableCollectionEx<ManagedDefineViewModel>();

        /// <summary>
        /// The grid's focused define (its CurrentItem) and selected defines (its SelectedItems): the
        /// selection the screen's actions follow.
        /// </summary>
        public ManagedDefineViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                PublishSelection();
            }
        }

        public BindableCollectionEx<ManagedDefineViewModel> SelectedItems { get; } = new BindableCollectionEx<ManagedDefineViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        public bool IsEditing
        {
            get => _isEditing;
            private set
            {
                if (_isEditing == value)
                {
                    return;
                }

                _isEditing = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            }
        }

        /// <summary>
        /// The record locked while the defines are edited (the item that owns the cost estimate).
        /// </summary>
        protected abstract Guid EditLockRecordId { get; }

        /// <summary>
        /// The lock scope of the estimate the screen was opened from (empty when none).
        /// </summary>
        public Guid ParentLockScope { get; private set; }

        public void SetParentLockScope(Guid parentLockScope) => ParentLockScope = parentLockScope;

        /// <summary>
        /// Reads the cost estimate's defines from the server.
        /// </summary>
        protected abstract ManagedDefineListDto LoadManagedDefines();

        /// <summary>
        /// Sends the edited defines to the server.
        /// </summary>
        protected abstract ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines);

        /// <summary>
        /// The defines are read when the screen is first shown, once its opening has loaded its
        /// data, as the other screens are.
        /// </summary>
        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            Reload();
        }

        public void Handle(ManagedDefinesClientRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            request.Items = Items;
            request.IsHandled = true;
        }

        public void Handle(SaveManagedDefinesClientRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            var managedDefines = new ManagedDefineListDto(_versionHash,
                Items.OrderBy(i => i.OrderNumber).Select(i => i.ToDto()).ToList());
            try
            {
                var response = SaveManagedDefines(managedDefines);
                if (response.ReasonsWhySaveWasRejected != null && response.ReasonsWhySaveWasRejected.Any())
                {
                    Alert.OfError(DisplayName, string.Join(Environment.NewLine, response.ReasonsWhySaveWasRejected));
                    return;
                }
            }
            catch (Exception ex)
            {
                Alert.OfError(DisplayName, ex.InnermostExceptionMessage());
                return;
            }

            request.IsHandled = true;
        }

        public void Handle(ChangeIsEditingClientRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            request.IsHandled = true;
            switch (request.Reason)
            {
                case ChangeIsEditingReason.StartEdit:
                    // Only a lock taken here is given back: the parent estimate's stays with it.
                    var locks = _lockManager.Acquire(new[] { EditLockRecordId }, ParentLockScope == Guid.Empty ? LockScope : ParentLockScope);
                    if (locks.ExistingOutOfScopeLocks?.Any() == true)
                    {
                        Alert.OfWarning(DisplayName, "The managed defines are being edited elsewhere.");
                        return;
                    }

                    _editLock = locks.NewlyAcquiredLocks?.FirstOrDefault() ?? _editLock;
                    IsEditing = true;
                    break;
                case ChangeIsEditingReason.CancelEdit:
                    ReleaseEditLock();
                    IsEditing = false;
                    Reload();
                    break;
                case ChangeIsEditingReason.Save:
                    ReleaseEditLock();
                    IsEditing = false;
                    Reload();
                    break;
            }
        }

        /// <summary>
        /// Edited under the estimate's lock, the defines keep the item locked when the estimate
        /// closes or moves to another item.
        /// </summary>
        public void Handle(AnySharedSubItemClientRequest request)
        {
            if (IsEditing && !ReferenceEquals(request.Sender, this) && request.ParentLockScope == ParentLockScope && request.LockRecordId == EditLockRecordId)
            {
                request.HasThisLockRecordId = true;
            }
        }

        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                ReleaseEditLock();
            }

            base.OnDeactivate(close);
        }

        /// <summary>
        /// Shows the defines as the server holds them; the screen is ready (its actions run) once
        /// they are shown.
        /// </summary>
        protected void Reload()
        {
            ManagedDefineListDto managedDefines;
            try
            {
                managedDefines = LoadManagedDefines() ?? new ManagedDefineListDto();
            }
            catch (Exception ex)
            {
                Alert.OfError(DisplayName, ex.InnermostExceptionMessage());
                return;
            }

            _versionHash = managedDefines.VersionHash;
            Items.ReplaceWith(managedDefines.ManagedDefines
                .OrderBy(d => d.OrderNumber)
                .Select(d => _managedDefineFactory(LockScope, d))
                .ToArray());
            IsReady = true;
        }

        private void ReleaseEditLock()
        {
            if (_editLock == null)
            {
                if (IsEditing && ParentLockScope != Guid.Empty)
                {
                    ViewModelLockBehaviour.ReleaseSharedLock(_lockManager, ClientEventBroker, this, EditLockRecordId, ParentLockScope);
                }

                return;
            }

            _lockManager.Release(_editLock);
            _editLock = null;
        }
    }
}
