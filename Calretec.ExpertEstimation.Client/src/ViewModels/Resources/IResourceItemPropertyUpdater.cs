using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Updates a field of resource rows through the registered update strategies.
    /// </summary>
    public interface IResourceItemPropertyUpdater
    {
        void SetUpdatesLockScope(Guid lockScope);

        void DoUpdate(IReadOnlyCollection<ResourceItemViewModel> items, ResourceFields field, object newValue, IReadOnlyCollection<object> previousValues = null);
    }
}
