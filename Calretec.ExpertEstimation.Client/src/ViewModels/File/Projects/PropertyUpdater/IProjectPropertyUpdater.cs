using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.PropertyUpdater
{
    /// <summary>
    /// Updates a field of project rows (the project list) through the registered update
    /// strategies.
    /// </summary>
    public interface IProjectPropertyUpdater
    {
        void SetUpdatesLockScope(Guid lockScope);

        void DoUpdate(IReadOnlyCollection<ProjectInfoViewModel> items, ProjectFields field, object newValue, IReadOnlyCollection<object> previousValues = null);
    }
}
