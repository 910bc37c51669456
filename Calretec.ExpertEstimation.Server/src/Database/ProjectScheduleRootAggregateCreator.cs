/*
 * Creates an empty ProjectSchedule root aggregate, at startup and on import, when the repository
 * reports none exists. This is the schedule whose ProjectMetadata CalculationSchedulerLoader later
 * reads to find projects.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    public class ProjectScheduleRootAggregateCreator : Domain.Interfaces.IStartWhenAppStarts, Infrastructure.ImportExportActions.IStartOnImport
    {
        public StartOrder Order => StartOrder.RepositoriesCreated;

        public void Start()
        {
            using var scope = IoC.Container.BeginLifetimeScope();
            var unitOfWork = scope.Resolve<IUnitOfWork>();

            var fooRepo = scope.Resolve<IProjectScheduleRepository>();

            // Returning when the aggregate already exists keeps repeated starts and imports from
            // replacing or duplicating it.
            if (fooRepo.Exists())
            {
                return;
            }

            var rootAggregate = new ProjectSchedule();
            unitOfWork.Add(rootAggregate);
            unitOfWork.Commit();
        }
    }
}
