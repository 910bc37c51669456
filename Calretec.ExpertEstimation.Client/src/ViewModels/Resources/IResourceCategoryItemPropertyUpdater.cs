using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Updates a field of resource category folders through the registered update strategies.
    /// </summary>
    public interface IResourceCategoryItemPropertyUpdater
    {
        void SetUpdatesLockScope(Guid lockScope);

        void DoUpdate(IReadOnlyCollection<FolderItemViewModel> items, ResourceCategoryFolderFields field, object newValue, IReadOnlyCollection<object> previousValues = null);
    }
}
