/*
 * Loads category folders from the resource provider into a sorted bindable list. The constructor
 * flag chooses between local folders only and local plus linked folders. Refresh rebuilds the list
 * and keeps the selection by id.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp
{
    /// <summary>
    /// The tree a resource category folder is picked from (the project's own folders, or also
    /// those of linked projects).
    /// </summary>
    public class ResourceCategoryLookupViewModel : PropertyChangedBaseEx
    {
        public delegate ResourceCategoryLookupViewModel Factory(bool includeLinkedCategories);

        private readonly IResourceProvider _resourceProvider;
        private readonly bool _includeLinkedCategories;
        private ResourceCategoryLookupItemViewModel _selectedItem;

        public ResourceCategoryLookupViewModel(IResourceProvider resourceProvider, bool includeLinkedCategories)
        {
            _resourceProvider = resourceProvider;
            _includeLinkedCategories = includeLinkedCategories;
            // The list is filled at construction, so Items already holds rows before anything
            // binds to it.
            Refresh();
        }

        public BindableCollectionEx<ResourceCategoryLookupItemViewModel> Items { get; } = new BindableCollectionEx<ResourceCategoryLookupItemViewModel>();

        public ResourceCategoryLookupItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyOfPropertyChange();
            }
        }

        public void Refresh()
        {
            var selectedId = SelectedItem?.Id;
            var folders = _includeLinkedCategories
                ? _resourceProvider.GetLocalAndLinkedCategoryFolders()
                : _resourceProvider.GetLocalCategoryFolders();
            // Sorts by path, or by name when the path is null, ignoring case under the current
            // culture; for example "b" comes after "A".
            var items = folders.OrderBy(f => f.FolderPath ?? f.Name, StringComparer.CurrentCultureIgnoreCase)
                               .Select(f => new ResourceCategoryLookupItemViewModel(f))
                               .ToArray();

            Items.Clear();
            Items.AddRange(items);
            // The selection is matched by id among the new rows; if its folder is gone, or nothing
            // was selected, SelectedItem becomes null.
            SelectedItem = items.FirstOrDefault(i => i.Id == selectedId);
        }
    }
}
