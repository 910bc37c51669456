/*
 * Holds a bindable list of lookup items for the user-defined columns of one column type, and keeps
 * that list in step with column change messages. The constructor fills the list by publishing a
 * request through the client event broker and reading the columns the request carries afterwards.
 * Schedule lookups react to schedule column messages and Resource lookups react to resource column
 * messages. Each change is applied under a lock, and the affected items are then told that all
 * their properties changed.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UserDefinedColumns;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.UserColumnLookup
{
    public sealed class UserColumnLookupViewModel : ViewModel, IHandle<UserColumnsChangedClientMessage>, IHandle<ResourceUserColumnsChangedClientMessage>
    {
        private readonly UserColumnLookupItemViewModel.Factory _userColumnItemViewModelFactory;

        public UserColumnLookupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, UserColumnType userColumnType,
                UserColumnLookupItemViewModel.Factory userColumnItemViewModelFactory)
            : base(clientEventBroker, securityProvider)
        {
            UserColumnType = userColumnType;
            _userColumnItemViewModelFactory = userColumnItemViewModelFactory;

            Items = new BindableCollectionEx<UserColumnLookupItemViewModel>(true);

            PopulateLookup();
        }

        public UserColumnType UserColumnType { get; }

        private void PopulateLookup()
        {
            var userDefinedColumns = GetAllUserDefinedColumns();
            // Each column model is turned into an item by the injected factory.
            Items.AddRange(userDefinedColumns.Select(c => _userColumnItemViewModelFactory(c)));
        }

        private UserColumnModel[] GetAllUserDefinedColumns()
        {
            var request = new GetUserDefinedColumnInformationClientRequest(UserColumnType);
            ClientEventBroker.PublishClientRequest(request);
            // The columns are read back from the request object once PublishClientRequest returns.
            return request.UserDefinedColumns.ToArray();
        }

        /// <summary>
        /// Serializes the list changes that ProcessChanges makes when change handlers run
        /// concurrently.
        /// </summary>
        private readonly object _updateLock = new object();

        public BindableCollectionEx<UserColumnLookupItemViewModel> Items { get; }

        public void Handle(UserColumnsChangedClientMessage message)
        {
            // Only Schedule lookups follow this message and only Resource lookups follow the other
            // one. Lookups of any other type keep their initial list.
            if (UserColumnType == UserColumnType.Schedule)
                ProcessChanges(message.Added, message.Removed.Select(item => item.Id).ToHashSet(), message.Updated.Select(item => item.Id).ToHashSet());
        }

        public void Handle(ResourceUserColumnsChangedClientMessage message)
        {
            if (UserColumnType == UserColumnType.Resource)
                ProcessChanges(message.Added, message.Removed.Select(item => item.Id).ToHashSet(), message.Updated.Select(item => item.Id).ToHashSet());
        }

        private void ProcessChanges(UserColumnModel[] added, HashSet<Guid> removed, HashSet<Guid> updated)
        {
            ProcessUpdates(() =>
            {
                var changedItems = new List<UserColumnLookupItemViewModel>();
                // Added columns are matched by Id, so a column whose Id is already listed is not
                // added a second time.
                var addedItems = added.Where(addedItem => !Items.Any(existingItem => existingItem.Id == addedItem.Id)).Select(c => _userColumnItemViewModelFactory(c));
                var itemsToRemove = Items.Where(i => removed.Contains(i.Id));

                // Removal happens before addition, so a column that is both removed and re-added
                // in one message ends up listed once.
                Items.RemoveRange(itemsToRemove);
                Items.AddRange(addedItems);

                // These items are selected after removal, so a column that is both removed and
                // updated gets no change notification.
                var updatedItems = Items.Where(existingItem => updated.Contains(existingItem.Id));

                changedItems.AddRange(addedItems);
                changedItems.AddRange(updatedItems);

                return changedItems;
            });
        }

        private void ProcessUpdates(Func<IEnumerable<INotifyPropertyChangedEx>> processFunc)
        {
            IEnumerable<INotifyPropertyChangedEx> updatedItems;
            lock (_updateLock)
            {
                updatedItems = processFunc();
            }

            // Notifications run outside the lock. A null property name signals that every property
            // of the item changed, and a null result from processFunc is skipped.
            updatedItems?.ForEach(i => i.NotifyOfPropertyChange(null));
        }

        /// <summary>
        /// Creates a lookup for one column type; the other constructor arguments come from whatever
        /// supplies the delegate.
        /// </summary>
        public delegate UserColumnLookupViewModel Factory(UserColumnType userColumnType);
    }
}
