using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.PropertyUpdater
{
    /// <summary>
    /// Closes the generic updater over project rows and ProjectFields; the strategies registered
    /// for ProjectFields do the work.
    /// </summary>
    public sealed class ProjectPropertyUpdater : ItemPropertyUpdaterBase<ProjectInfoViewModel, ProjectFields>, IProjectPropertyUpdater
    {
        public ProjectPropertyUpdater(IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
            : base(updateStrategies)
        {
        }
    }
}
