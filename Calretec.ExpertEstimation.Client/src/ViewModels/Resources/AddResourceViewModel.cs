using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog for a new resource: its name, code, description, unit, type and category folder,
    /// optionally prefilled. The category is preselected when a folder id is given, else it is
    /// the base folder of the resource's type (and follows the type while the user keeps it). The
    /// new resource is in the project's base currency.
    /// </summary>
    public class AddResourceViewModel : PopupViewModel
    {
        public delegate AddResourceViewModel Factory(string name, string code, bool canChangeResourceType, Guid? categoryId);

        private readonly ICurrencyProvider _currencyProvider;
        private string _name;
        private ResourceType _resourceType = ResourceType.Material;

        public AddResourceViewModel(IResourceProvider resourceProvider, ICurrencyProvider currencyProvider, string name, string code, bool canChangeResourceType, Guid? categoryId, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            _currencyProvider = currencyProvider;
            Categories = resourceProvider.GetLocalCategoryFolders()
                                         .Select(f => new ResourceCategoryLookupItemViewModel(f))
                                         .ToArray();
            SelectedCategory = Categories.FirstOrDefault(c => c.Id == categoryId) ?? BaseFolderOf(_resourceType) ?? Categories.FirstOrDefault();
            _name = name;
            Code = code;
            CanChangeResourceType = canChangeResourceType;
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

        public ResourceType ResourceType
        {
            get => _resourceType;
            set
            {
                if (SelectedCategory == null || SelectedCategory == BaseFolderOf(_resourceType))
                {
                    SelectedCategory = BaseFolderOf(value) ?? SelectedCategory;
                    NotifyOfPropertyChange(nameof(SelectedCategory));
                }

                _resourceType = value;
                NotifyOfPropertyChange();
            }
        }

        public bool CanOk => !string.IsNullOrWhiteSpace(Name) && SelectedCategory != null;

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);

        /// <summary>
        /// The category folder the server keeps for the type (named after it).
        /// </summary>
        private ResourceCategoryLookupItemViewModel BaseFolderOf(ResourceType type) =>
            Categories.FirstOrDefault(c => c.Folder.IsBaseFolder && (type == ResourceType.Other ? c.Folder.IsOtherBaseFolder : c.Name == type.ToString()));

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
                // A base resource holds only Confirmed, Unplugged or Plugged; it starts Unplugged.
                State = ResourceType == ResourceType.Group ? ResourceState.Unfinished : ResourceState.Unplugged,
                IsGroupResource = ResourceType == ResourceType.Group,
                ResourceFolderId = SelectedCategory.Id,
                ResourceFolderPath = SelectedCategory.FolderPath,
                CurrencyCode = _currencyProvider.GetProjectBaseCurrency(),
                ProjectSource = projectSource
            };
        }
    }
}
