/*
 * Binds one found resource model to the search tree node it sits under and reads the id, name,
 * folder id and project id directly from the model.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch
{
    /// <summary>
    /// One resource found by the resource search, with the category folder it sits in.
    /// </summary>
    public class ResourceSearchItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public delegate ResourceSearchItemViewModel Factory(ResourceModel resource, ResourceSearchFolderViewModel folder);

        public ResourceSearchItemViewModel(ResourceModel resource, ResourceSearchFolderViewModel folder)
        {
            // A null resource throws at construction, because every property reads through it.
            Resource = resource ?? throw new ArgumentNullException(nameof(resource));
            // The folder node may be null; no property here dereferences it.
            Folder = folder;
        }

        public ResourceModel Resource { get; }

        public ResourceSearchFolderViewModel Folder { get; }

        public Guid Id => Resource.Id;

        public string Name => Resource.Name;

        public Guid FolderId => Resource.FolderId;

        public Guid ProjectId => Resource.ProjectId;
    }
}
