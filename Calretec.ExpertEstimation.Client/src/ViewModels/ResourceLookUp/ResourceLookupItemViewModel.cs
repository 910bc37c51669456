using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp
{
    /// <summary>
    /// One resource offered in a resource look-up, read from the resource's model and its
    /// category folder; a ResourceLookupEditEx offers it by Id and Name.
    /// </summary>
    public class ResourceLookupItemViewModel : PropertyChangedBaseEx, IIdentifiable, IResourceLookupItem
    {
        private readonly ResourceModel _resource;
        private readonly FolderModel _folder;

        public ResourceLookupItemViewModel(ResourceModel resource, FolderModel folder)
        {
            _resource = resource ?? throw new ArgumentNullException(nameof(resource));
            _folder = folder;
        }

        public ResourceModel Resource => _resource;

        public Guid Id => _resource.Id;

        public string Name => _resource.Name;

        public Guid FolderId => _resource.FolderId;

        public string FolderPath => _folder?.FolderPath ?? _resource.FolderPath;

        public string Unit => _resource.Unit;

        public decimal? BaseRate => _resource.BaseRate;

        public decimal CalculatedRate => _resource.CalculatedRate;

        public decimal? ValueInProject => _resource.ValueInProject;

        public decimal? UseInProject => _resource.UseInProject;

        public string Description => _resource.Description;

        public string Supplier => _resource.Supplier;

        /// <summary>
        /// The resource's user column values in one text, separated by "; ".
        /// </summary>
        public string UserDefinedColumnValues => string.Join("; ", _resource.UserColumnValues.Values.Where(v => !string.IsNullOrEmpty(v)));

        public bool IsLinkedResource => _resource.IsLinkedResource;

        public string ProjectName => _resource.ProjectName;

        public ResourceState State => _resource.State;

        public bool IsQuotedRate => _resource.IsQuotedRate;

        public bool IsGroupResource => _resource.IsGroupResource;

        public string ResourceTypeLabel => _resource.ResourceType.GetDisplayName();

        /// <summary>
        /// True when the resource has moved to another folder than the one it was listed under.
        /// </summary>
        public bool FolderIdOutOfDate => _folder != null && _folder.Id != _resource.FolderId;
    }
}
