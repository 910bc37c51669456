using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog for a new resource: its name, code, description, unit, type and category folder,
    /// optionally prefilled. The category is preselected when a folder id is given.
    /// </summary>
    public class AddResourceViewModel : Screen
    {
        public delegate AddResourceViewModel Factory(string name, string code, bool canChangeResourceType, Guid? categoryId);

        private string _name;

        public AddResourceViewModel(IResourceProvider resourceProvider, string name, string code, bool canChangeResourceType, Guid? categoryId)
        {
            Categories = resourceProvider.GetLocalCategoryFolders()
                                         .Select(f => new ResourceCategoryLookupItemViewModel(f))
                                         .ToArray();
            SelectedCategory = Categories.FirstOrDefault(c => c.Id == categoryId) ?? Categories.FirstOrDefault();
            _name = name;
            Code = code;
            CanChangeResourceType = canChangeResourceType;
            ResourceType = ResourceType.Material;
            DisplayName = "Add Resource";
        }

        public ResourceCategoryLookupItemViewModel[] Categories { get; }

        public ResourceCategoryLookupItemViewModel SelectedCategory { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        public string Code { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public bool CanChangeResourceType { get; }

        public ResourceType ResourceType { get; set; }

        public bool CanOk => !string.IsNullOrWhiteSpace(Name) && SelectedCategory != null;

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);

        /// <summary>
        /// The new resource as entered here, in the chosen category folder.
        /// </summary>
        public ResourceDto ToDto(ProjectSource projectSource)
        {
            return new ResourceDto
            {
                Id = Guid.NewGuid(),
                Name = Name?.Trim(),
                Code = Code,
                Description = Description,
                Unit = Unit,
                HasUnit = !string.IsNullOrEmpty(Unit),
                ResourceType = ResourceType,
                State = ResourceState.Unfinished,
                IsGroupResource = ResourceType == ResourceType.Group,
                ResourceFolderId = SelectedCategory.Id,
                ResourceFolderPath = SelectedCategory.FolderPath,
                ProjectSource = projectSource
            };
        }
    }
}
