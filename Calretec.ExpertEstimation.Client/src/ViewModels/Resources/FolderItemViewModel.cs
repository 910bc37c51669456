using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// One resource category folder of the resource explorer tree. The root folder has no parent
    /// and can't be renamed or removed.
    /// </summary>
    public class FolderItemViewModel : ValidatedModelBase, IIdentifiable
    {
        public delegate FolderItemViewModel Factory(Guid id, Guid? parentId, string name);

        public FolderItemViewModel(Guid id, Guid? parentId, string name)
        {
            Id = id;
            ParentId = parentId;
            Name = name;
        }

        public Guid Id { get; }

        public Guid? ParentId { get; set; }

        public string Name { get; set; }

        public bool IsFieldReadOnly(string fieldName) => this.IsRootElement();
    }

    public static class FolderItemViewModelExtensions
    {
        /// <summary>
        /// True for the root folder; no folder (null) is not the root.
        /// </summary>
        public static bool IsRootElement(this FolderItemViewModel folder) => folder != null && folder.ParentId == null;
    }
}
