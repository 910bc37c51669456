using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch
{
    /// <summary>
    /// A node of the resource search's category tree: the "All Resources" root, a project node
    /// or a resource category folder of a project.
    /// </summary>
    public class ResourceSearchFolderViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public delegate ResourceSearchFolderViewModel Factory(string name, Guid parentId, Guid id, bool isProjectLevel, bool isTopLevelProjectFolder, FolderModel folder);

        /// <param name="isProjectLevel">The node stands for the root or a project, not a folder.</param>
        /// <param name="isTopLevelProjectFolder">A project's top-level folder, re-parented under its project node.</param>
        /// <param name="folder">The category folder the node shows; null for project nodes.</param>
        public ResourceSearchFolderViewModel(string name, Guid parentId, Guid id, bool isProjectLevel, bool isTopLevelProjectFolder, FolderModel folder)
        {
            Name = name;
            ParentId = parentId;
            Id = id;
            IsProjectLevel = isProjectLevel;
            IsTopLevelProjectFolder = isTopLevelProjectFolder;
            Folder = folder;
        }

        public Guid Id { get; }

        public Guid ParentId { get; }

        public string Name { get; }

        public bool IsProjectLevel { get; }

        public bool IsTopLevelProjectFolder { get; }

        public FolderModel Folder { get; }

        /// <summary>
        /// The project of the folder; Guid.Empty for the root and project nodes.
        /// </summary>
        public Guid ProjectId => Folder?.ProjectId ?? Guid.Empty;

        /// <summary>
        /// The node is a project's base folder of one resource type (Labour, Material, ...).
        /// </summary>
        public bool IsResourceTypeFolder => Folder?.IsBaseFolder == true;
    }
}
