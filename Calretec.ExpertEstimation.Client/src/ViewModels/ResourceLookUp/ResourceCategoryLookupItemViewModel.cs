/*
 * Wraps one folder model as a look-up row and forwards the id, parent id, name, path and
 * linked-project flag straight from it, so the row always shows the folder's current values.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp
{
    /// <summary>
    /// One resource category folder offered in a category look-up (a tree through ParentId).
    /// </summary>
    public class ResourceCategoryLookupItemViewModel : PropertyChangedBaseEx, IIdentifiable, IHaveAParent
    {
        public ResourceCategoryLookupItemViewModel(FolderModel folder)
        {
            // A null folder throws here rather than at the first property read.
            Folder = folder ?? throw new ArgumentNullException(nameof(folder));
        }

        public FolderModel Folder { get; }

        public Guid Id => Folder.Id;

        public Guid ParentId => Folder.ParentId;

        public string Name => Folder.Name;

        public string FolderPath => Folder.FolderPath;

        public bool IsLinkedProjectCategory => Folder.IsLinkedProjectCategory;
    }
}
