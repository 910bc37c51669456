/*
 * Creates an empty ProjectFolders root aggregate at the RepositoriesCreated stage when the
 * repository reports none. It adds the aggregate through a unit of work from its own lifetime
 * scope and commits it.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    public class ProjectFoldersRootAggregateCreator : Domain.Interfaces.IStartWhenAppStarts
    {
        public StartOrder Order => StartOrder.RepositoriesCreated;

        public void Start()
        {
            using var scope = IoC.Container.BeginLifetimeScope();
            var unitOfWork = scope.Resolve<IUnitOfWork>();

            var fooRepo = scope.Resolve<IProjectFoldersRepository>();

            // The existence check keeps repeated starts from adding a second root aggregate.
            if (fooRepo.Exists())
            {
                return;
            }

            var rootAggregate = new ProjectFolders();
            unitOfWork.Add(rootAggregate);
            unitOfWork.Commit();
        }
    }
}
