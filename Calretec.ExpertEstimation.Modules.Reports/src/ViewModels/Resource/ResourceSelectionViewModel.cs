/*
 * Keeps the resource list for a report's resource selection, tracks which resources are ticked and
 * summarises the selection over a filtered subset. SetData replaces the list, carries earlier
 * ticks over by resource id, then asks the event broker for the resource user-defined columns and
 * passes them to the view on the UI thread. Each ItemChanged event raised by Items toggles
 * HasResourceSelectionChanged so that bindings can react. The UpdateChangedResources overloads and
 * UpdateEstimatedCostsForResources patch the existing items in place. Dispose detaches the handler
 * that the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UserDefinedColumns;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.Views.Resource;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource
{
    public class ResourceSelectionViewModel : ViewModel, IDisposable, ISupportFormatting
    {
        private BindableCollectionEx<ResourceSelectionModel> _filteredItems;

        private Dictionary<Guid, string> _userDefinedColumnName;

        private IEnumerable<UserColumnModel> _userDefinedColumns;

        private bool _hasResourceSelectionChanged = false;

        public ResourceSelectionViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, FormattingViewModel formattingViewModel) : base(clientEventBroker, securityProvider)
        {
            Items = new BindableCollectionEx<ResourceSelectionModel>(true);
            FilteredItems = new BindableCollectionEx<ResourceSelectionModel>(true);

            // Dispose removes this handler again; without that, Items keeps a reference to this
            // view model through the event.
            Items.ItemChanged += RefreshSelectionView;

            FormattingViewModel = formattingViewModel;
        }

        private void RefreshSelectionView(object sender, NotifyCollectionItemChangeEventArgs<ResourceSelectionModel> e)
        {
            // Toggling instead of setting true makes every item change a real value change, so
            // each one raises a notification; only the change matters, not whether the value is
            // true or false.
            HasResourceSelectionChanged = !HasResourceSelectionChanged;
        }

        /// <summary>
        /// Gives true when every filtered item is ticked, false when none is, and null when the
        /// selection is mixed. An empty FilteredItems yields true, because All is checked first and
        /// is true for an empty sequence.
        /// </summary>
        public bool? AreAllSelected
        {
            get
            {
                if (FilteredItems.All(i => i.IsSelected))
                {
                    return true;
                }
                if (!FilteredItems.Any(i => i.IsSelected))
                {
                    return false;
                }

                return null;
            }
            set
            {
                // Assigning the value that is already computed does nothing. Assigning null clears
                // the ticks, because it is turned into false below. For example, with 2 of 3
                // ticked the getter gives null, and assigning true ticks all 3.
                if (AreAllSelected == value)
                {
                    return;
                }

                // Only FilteredItems is changed, so items hidden by the filter keep their ticks.
                FilteredItems.UpdateThenNotify(() => FilteredItems.ForEach(i => i.IsSelected = value ?? false));

                // AreAllSelected won't raise event if more than half of the Resources are set IsSelected = true
                NotifyOfPropertyChange(nameof(AreAllSelected));
            }
        }

        public BindableCollectionEx<ResourceSelectionModel> Items { get; }

        public BindableCollectionEx<ResourceSelectionModel> FilteredItems
        {
            get => _filteredItems;
            set
            {
                if (_filteredItems == value)
                {
                    return;
                }

                _filteredItems = value;

                // A new filtered collection can change the three-state result, so both properties
                // are notified.
                NotifyOfPropertyChange(nameof(AreAllSelected));
                NotifyOfPropertyChange(nameof(FilteredItems));
            }
        }

        public Dictionary<Guid, string> UserDefinedColumns
        {
            get => _userDefinedColumnName;
            set
            {
                if (_userDefinedColumnName == value)
                {
                    return;
                }

                _userDefinedColumnName = value;

                NotifyOfPropertyChange(nameof(UserDefinedColumns));
            }
        }

        public IEnumerable<UserColumnModel> UserDefinedColumnModels
        {
            get => _userDefinedColumns;
            set
            {
                if (_userDefinedColumns == value)
                {
                    return;
                }

                _userDefinedColumns = value;

                NotifyOfPropertyChange(nameof(UserDefinedColumnModels));
            }
        }

        public bool HasResourceSelectionChanged
        {
            get => _hasResourceSelectionChanged;
            set
            {
                if (Equals(_hasResourceSelectionChanged, value))
                {
                    return;
                }

                _hasResourceSelectionChanged = value;

                NotifyOfPropertyChange(nameof(HasResourceSelectionChanged));
            }
        }

        /// <summary>
        /// On the first load the incoming models keep their own IsSelected. On a reload, previous
        /// ticks win, matched by ResourceId: if A was ticked before and the new models are A and B,
        /// A ends up ticked and B does not.
        /// </summary>
        public void SetData(ResourceSelectionModel[] models)
        {
            if (Items.Any())
            {
                var selectedResourceIds = Items
                   .Where(m => m.IsSelected)
                   .Select(m => m.ResourceId)
                   .ToHashSet();

                foreach (var item in models)
                {
                    item.IsSelected = selectedResourceIds.Contains(item.ResourceId);
                }
            }

            Items.Clear();
            FilteredItems.Clear(); // Set to empty before adding items to avoid IsSelected update

            Items.AddRange(models);


            // Get User Defined Column column names for Resources
            var userDefinedColumnRequest = new GetUserDefinedColumnInformationClientRequest(UserColumnType.Resource);

            // The request object carries the reply; it is read straight after publishing.
            ClientEventBroker.PublishClientRequest(userDefinedColumnRequest, true);

            // When the request is unhandled or returns no columns, the previous column data stays
            // in place.
            if (userDefinedColumnRequest.IsHandled && !userDefinedColumnRequest.UserDefinedColumns.IsNullOrEmpty())
            {
                // ToDictionary throws if two columns share an Id.
                UserDefinedColumns = userDefinedColumnRequest.UserDefinedColumns.ToDictionary(i => i.Id, v => v.Name);
                UserDefinedColumnModels = userDefinedColumnRequest.UserDefinedColumns;

                PopulateViewResourceUserDefinedInformation();
            }

            // Items was replaced, so the three-state value may have changed.
            NotifyOfPropertyChange(() => AreAllSelected);
        }

        public void PopulateViewResourceUserDefinedInformation()
        {
            // If no view is attached, or the view is of another type, the columns are not sent;
            // PopulateViewResourceUserDefinedInformation can be called again later.
            var view = this.GetView();

            if (view is ResourceSelectionView resourceSelectionView)
            {
                // The view method is marshalled to the UI thread, because SetData may run on
                // another thread.
                Execute.OnUIThread(() => resourceSelectionView.RecieveUserDefinedColumnInformation(UserDefinedColumnModels));
            }
        }

        /// <summary>
        /// Counts over all Items, not only the filtered ones. An empty Items list gives "No
        /// Resources selected", because None is checked first.
        /// </summary>
        public string GetSelectedItemSummaries()
        {
            if (Items.None(r => r.IsSelected))
            {
                return "No Resources selected";
            }

            if (Items.All(r => r.IsSelected))
            {
                return "All Resources selected";
            }

            int count = Items.Count(r => r.IsSelected);

            return $"{count} Resources Selected";
        }

        /// <summary>
        /// Select only the items that are listed in the FilteredItems property.
        /// </summary>
        public void SelectOnlyFilteredItems()
        {
            // A snapshot array, so the loop does not enumerate Items while the ticks change.
            var sourceItems = Items.ToArray();

            // Only the counts are compared; equal lengths are taken to mean that nothing is
            // filtered out.
            if (sourceItems.Length == FilteredItems.Count)
            {
                // If all are filtered just select everything
                sourceItems.ForEach(i => i.IsSelected = true);
            }
            else
            {
                // Resources are filtered so clear selection from items not in the FilteredItems collection, but only if they are selected.
                foreach (var item in sourceItems.Where(p => p.IsSelected && !FilteredItems.Contains(p)))
                {
                    item.IsSelected = false;
                }
            }

            NotifyOfPropertyChange(() => AreAllSelected);
        }

        /// <summary>
        /// Removals go first and are taken out of both collections; created models are added to
        /// Items only. For updated resources whose folder is stale, foldersById must contain the
        /// FolderId, or the indexer throws KeyNotFoundException.
        /// </summary>
        public void UpdateChangedResources(ISet<Guid> removedResourceIds, IEnumerable<ResourceSelectionModel> createdResourceSelectionModels, ISet<Guid> updatedResourceIds, Dictionary<System.Guid, IFolderModel> foldersById)
        {
            if (removedResourceIds.Any())
            {
                var removedResources = Items.Where(r => removedResourceIds.Contains(r.ResourceId)).ToArray();

                Items.RemoveRange(removedResources);
                FilteredItems.RemoveRange(removedResources);
            }

            if (createdResourceSelectionModels.Any())
            {
                Items.AddRange(createdResourceSelectionModels);
            }

            if (updatedResourceIds.Any())
            {
                Items.Where(r => updatedResourceIds.Contains(r.ResourceId)).ForEach(r =>
                {
                    if (r.IsFolderOutOfDate)
                    {
                        r.UpdateFolder(foldersById[r.FolderId]);
                    }

                    // A null property name tells INotifyPropertyChanged listeners that every
                    // property changed, so all bindings of the item refresh.
                    r.NotifyOfPropertyChange(null);
                });
            }
        }

        /// <summary>
        /// Only raises refresh notifications; no data on the items changes. Contains on an array is
        /// a linear scan for each item.
        /// </summary>
        public void UpdateChangedResources(Guid[] updatedResourceIds)
        {
            Items.Where(r => updatedResourceIds.Contains(r.ResourceId)).ForEach(r => r.NotifyOfPropertyChange(null));
        }

        public void UpdateEstimatedCostsForResources(decimal total)
        {
            // Since we don't know the status of the estimates that underpin the resources view we include all of them
            Items.ToArray().ForEach(i => i.UpdatePercentageOfProject(total));
        }

        public void Dispose()
        {
            // Undoes the constructor's subscription.
            Items.ItemChanged -= RefreshSelectionView;
        }

        public FormattingViewModel FormattingViewModel { get; }
    }
}
