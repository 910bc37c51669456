/*
 * Builds the resource pick list from the provider's local and linked resources, sorted by name
 * ignoring case, and pairs each resource with its category folder, looked up by id. Refresh
 * rebuilds the list, and the constructor runs it once.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp
{
    /// <summary>
    /// The list a resource is picked from: the project's own resources (and those of linked
    /// projects), optionally without group resources.
    /// </summary>
    public class ResourceLookupViewModel : PropertyChangedBaseEx
    {
        public delegate ResourceLookupViewModel Factory(bool includeGroupResources);

        private readonly IResourceProvider _resourceProvider;
        private readonly bool _includeGroupResources;
        private ResourceLookupItemViewModel _selectedItem;

        public ResourceLookupViewModel(IResourceProvider resourceProvider, bool includeGroupResources)
        {
            _resourceProvider = resourceProvider;
            _includeGroupResources = includeGroupResources;
            Refresh();
        }

        public BindableCollectionEx<ResourceLookupItemViewModel> Items { get; } = new BindableCollectionEx<ResourceLookupItemViewModel>();

        public ResourceLookupItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Reads the resources again; the selection is kept when its resource is still there.
        /// </summary>
        public void Refresh()
        {
            var selectedId = SelectedItem?.Id;
            // Folders are keyed by id for the lookup below; ToDictionary throws ArgumentException
            // if two folders share an id.
            var folders = _resourceProvider.GetLocalAndLinkedCategoryFolders().ToDictionary(f => f.Id);
            // Group resources are dropped only when the constructor flag is false. A resource
            // whose folder id is not in the dictionary gets a null folder, so its row falls back
            // to the resource's own folder path.
            var items = _resourceProvider.GetLocalAndLinkedResources()
                .Where(r => _includeGroupResources || !r.IsGroupResource)
                .OrderBy(r => r.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(r => new ResourceLookupItemViewModel(r, folders.TryGetValue(r.FolderId, out var folder) ? folder : null))
                .ToArray();

            Items.Clear();
            Items.AddRange(items);
            // A selection whose resource vanished, or no selection at all, leaves SelectedItem
            // null.
            SelectedItem = items.FirstOrDefault(i => i.Id == selectedId);
        }
    }
}
