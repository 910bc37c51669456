/*
 * Presents a resource category folder for selection. It exposes the folder's id, parent id, name
 * and path, and its parent id lets folders be linked to their parents.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

public sealed class ResourceCategorySelectionViewModel : PropertyChangedBaseEx, IIdentifiable, IHaveAParent
{
    private readonly FolderModel _folderModel;

    public ResourceCategorySelectionViewModel(FolderModel folderModel)
    {
        _folderModel = folderModel;
    }

    /// <summary>
    /// Comes from the folder model and satisfies IHaveAParent for code that links folders to their
    /// parents.
    /// </summary>
    public Guid ParentId => _folderModel.ParentId;

    public Guid Id => _folderModel.Id;

    public string Name => _folderModel.Name;

    public string FolderPath => _folderModel.FolderPath;
}
