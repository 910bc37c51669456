/*
 * Builds category lookup items from the provider's local category folders, preselects the source
 * resource's folder and prefills the name, code and description from the source. The Name setter
 * re-raises CanOk, and Ok and Cancel close the dialog with true and false. ToDto then joins the
 * edited name, code, description and folder with every other value read from the source resource.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog for cloning a resource: the clone starts as a copy of the source (name suffixed
    /// " (Copy)"), and the user may change its name, code, description and category folder.
    /// </summary>
    public class CloneResourceViewModel : PopupViewModel
    {
        /// <summary>
        /// Callers pass the source resource and criteria factory; the provider, event broker and
        /// security provider come from whatever resolves the delegate.
        /// </summary>
        public delegate CloneResourceViewModel CloneFactory(ResourceModel sourceResource,
            CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory);

        private readonly ResourceModel _sourceResource;
        private string _name;

        public CloneResourceViewModel(IResourceProvider resourceProvider, ResourceModel sourceResource,
            CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            // A null source throws here, so ToDto can read it without checks.
            _sourceResource = sourceResource ?? throw new ArgumentNullException(nameof(sourceResource));
            CriteriaFactory = criteriaFactory;
            Categories = resourceProvider.GetLocalCategoryFolders()
                                         .Select(f => new ResourceCategoryLookupItemViewModel(f))
                                         .ToArray();
            // When the source's folder is not among the local folders the first folder is taken;
            // with no folders at all this is null and CanOk stays false.
            SelectedCategory = Categories.FirstOrDefault(c => c.Id == sourceResource.FolderId) ?? Categories.FirstOrDefault();
            // Example: a source named "Formwork" gives "Formwork (Copy)"; a null source name gives
            // " (Copy)".
            _name = sourceResource.Name + " (Copy)";
            Code = sourceResource.Code;
            Description = sourceResource.Description;
            DisplayName = "Clone Resource";
        }

        /// <summary>
        /// Filters the category tree to a folder and its subfolders.
        /// </summary>
        public CriteriaFactory<ResourceCategoryLookupItemViewModel> CriteriaFactory { get; }

        public ResourceCategoryLookupItemViewModel[] Categories { get; }

        public ResourceCategoryLookupItemViewModel SelectedCategory { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyOfPropertyChange();
                // CanOk depends on Name, so it is re-raised with it.
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        public string Code { get; set; }

        public string Description { get; set; }

        public bool CanOk => !string.IsNullOrWhiteSpace(Name) && SelectedCategory != null;

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);

        /// <summary>
        /// The new resource: the source's values with the names and folder chosen here.
        /// </summary>
        public ResourceDto ToDto(ProjectSource projectSource)
        {
            // Only the name, code, description and folder come from this dialog; the unit, type,
            // rates, state and the rest are taken from the source, and a new Id makes the clone a
            // separate resource.
            var source = _sourceResource;
            // A null SelectedCategory falls back to the source's folder, and the user column
            // values are copied into a new dictionary so the DTO does not share the source's.
            return new ResourceDto
            {
                Id = Guid.NewGuid(),
                Name = Name?.Trim(),
                Code = Code,
                Description = Description,
                Unit = source.Unit,
                HasUnit = !string.IsNullOrEmpty(source.Unit),
                ResourceType = source.ResourceType,
                BaseQuantity = source.BaseQuantity,
                BaseRate = source.BaseRate,
                SellRate = source.SellRate,
                RateAdjustment = source.RateAdjustment,
                TaxImpost = source.TaxImpost,
                State = source.State,
                Supplier = source.Supplier,
                UnitsPerDay = source.UnitsPerDay,
                AppliedFactor = source.AppliedFactor,
                IsGroupResource = source.IsGroupResource,
                IsEligibleForProrata = source.IsEligibleForProrata,
                ResourceFolderId = SelectedCategory?.Id ?? source.FolderId,
                ResourceFolderPath = SelectedCategory?.FolderPath ?? source.FolderPath,
                CurrencyCode = source.CurrencyCode,
                AutomaticFormula = source.AutomaticFormula,
                Duration = source.Duration,
                UserColumnValues = source.UserColumnValues.ToDictionary(p => p.Key, p => p.Value),
                ProjectSource = projectSource
            };
        }
    }
}
