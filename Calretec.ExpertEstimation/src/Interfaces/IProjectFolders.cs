namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Project folders interface.
    /// </summary>
    public interface IProjectFolders : IGetPersisted
    {
        /// <summary>
        /// Adds a new folder and populates its parents.
        /// </summary>
        /// <param name="name">Folder name.</param>
        /// <param name="parentFolderId">Immediate parent folder identifier.</param>
        /// <returns>Newly created folder.</returns>
        IProjectFolder AddFolder(string name, Guid parentFolderId);

        /// <summary>
        /// Lists all existing folders containing reportable data.
        /// </summary>
        /// <returns>A list of existing folders.</returns>
        IProjectFolder[] GetExistingFolders();
    }
}
