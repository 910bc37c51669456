using System;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.PropertyUpdater;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Reads every value through the data model. Changes made to the model show in views after
    /// RefreshItemProperties.
    /// </summary>
    public class ProjectInfoViewModel : ValidatedModelBase, IHaveAName, IIdentifiable, IRefreshItemProperties
    {
        public delegate ProjectInfoViewModel Factory(ProjectInfoDataModel dataModel);

        private readonly ISecurityProvider _securityProvider;
        private readonly IProjectsProvider _projectsProvider;
        private readonly IProjectPropertyUpdater _updater;
        private readonly ProjectInfoDataModel _dataModel;
        private bool _isAvailable;

        public ProjectInfoViewModel(
            ISecurityProvider securityProvider, 
            IProjectsProvider projectsProvider, 
            IProjectPropertyUpdater updater,
            ProjectInfoDataModel dataModel)
        {
            _securityProvider = securityProvider;
            _projectsProvider = projectsProvider;
            _updater = updater;
            _dataModel = dataModel;
            // A new item starts as available.
            IsAvailable = true;
        }

        /// <summary>
        /// Changes go through the updater as a one-item batch. This class never writes the data
        /// model itself.
        /// </summary>
        private void Update(ProjectFields field, object value)
        {
            _updater.DoUpdate(new[] { this }, field, value);
        }

        private void UpdateFolderId(object value)
        {
            Update(ProjectFields.FolderId, value);
        }
        
        public ProjectInfoDataModel DataModel => _dataModel;

        public Guid Id => _dataModel.Id;

        public string Name => _dataModel.Name;

        /// <summary>
        /// An unchanged value skips the updater. Otherwise the updater runs first, and the
        /// notification then reports whatever FolderId the data model holds afterwards.
        /// </summary>
        [CustomValidation(typeof(ProjectInfoViewModel), nameof(ValidateFolderId))]
        public Guid FolderId
        {
            get => _dataModel.FolderId;
            set
            {
                if (Equals(FolderId, value))
                {
                    return;
                }

                UpdateFolderId(value);
                NotifyOfPropertyChange(nameof(FolderId));
            }
        }

        public Guid LockId => _dataModel.LockId;

        public string Client => _dataModel.Client;

        public string Description => _dataModel.Description;

        public string ProjectNameForReporting => _dataModel.ProjectNameForReporting;

        public ProjectType ProjectType => _dataModel.ProjectType;

        public string ProjectStatus => _dataModel.ProjectStatus.ToDescription();

        public DateTimeOffset? Created => _dataModel.Created;

        public string CreatedBy => _dataModel.CreatedBy;

        public DateTimeOffset? LastModifiedDate => _dataModel.LastModifiedDate;

        public DateTimeOffset? SubmissionDueDate => _dataModel.SubmissionDueDate;

        public DateTimeOffset? SubmittedDate => _dataModel.SubmittedDate;
        
        public string ProjectReferenceCode => _dataModel.ProjectReferenceCode;

        /// <summary>
        /// Null when hidden, so a hidden total shows as no value rather than zero.
        /// </summary>
        public decimal? ProjectTotal => HideProjectTotal ? null : _dataModel.ProjectTotal;

        public string TenderNumber => _dataModel.TenderNumber;

        /// <summary>
        ///     Gets or sets if the project is available for use or not. An available project can be opened or estimated.
        //      A project that is not available is being deleted or some other process is deleting the project. 
        /// </summary>
        /// <value><c>true</c> if project is available; otherwise, <c>false</c>.</value>
        public bool IsAvailable
        {
            get => _isAvailable;
            set
            {
                if (Equals(_isAvailable, value))
                {
                    return;
                }

                _isAvailable = value;
                NotifyOfPropertyChange(nameof(IsAvailable));
            }
        }
        
        /// <summary>
        ///     Gets if the project is protected or not.
        /// </summary>
        /// <value><c>true</c> if project is protected; otherwise, <c>false</c>.</value>
        public bool IsProtected => _dataModel.IsProtected;

        /// <summary>
        ///     Gets if the project total is hidden from the user
        /// </summary>
        /// <value><c>true</c> if the project total is hidden; otherwise, <c>false</c>.</value>
        public bool HideProjectTotal => IsProtected || 
                                        !_securityProvider.HasAccessAtNode<CanSeeProjectTotalPrivilege>(Id, false);
       
        public bool IsArchived => _dataModel.IsArchived;
        
        public string ProjectBaseCurrency => _dataModel.ProjectBaseCurrency;
        

        /// <summary>
        ///     Validates that the item can be placed into the nominated folder.
        /// </summary>
        /// <param name="folderId">The folder we are attempting to set.</param>
        /// <param name="context">The validation context of the validated context.</param>
        /// <returns>A <see cref="ValidationResult"/> which indicates whether the value is valid or not.</returns>
        public static ValidationResult ValidateFolderId(Guid folderId, ValidationContext context)
        {
            // Only valid when the object being validated is a ProjectInfoViewModel; any other type
            // throws on this cast.
            var instance = (ProjectInfoViewModel)context.ObjectInstance;

            // The ability to move this item into a folder is already validated. So there's no need to revalidate
            // this again.
            //
            if (folderId == Guid.Empty)
            {
                return ValidationResult.Success;
                      }

            // Any folder id other than Guid.Empty must resolve through the projects provider.
            if (instance._projectsProvider.GetFolderForId(folderId) != null)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult("Cannot assign to a folder that does not exist.");
        }

        public void RefreshItemProperties()
        {
            // A null property name tells bindings that every property changed, which picks up all
            // values read from the data model.
            DispatcherHelper.NotifyOfPropertyChange(this, null); 
        }
    }
}
