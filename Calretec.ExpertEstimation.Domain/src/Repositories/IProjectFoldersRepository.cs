/*
 * Access to the ProjectFolders aggregate: read it, get it for write within a unit of work, or
 * check that it exists, along with the base add, delete and contains.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectFoldersRepository : IRootAggregateSerialWriteAccessRepository<ProjectFolders>
    {
        ProjectFolders GetForRead();

        ProjectFolders GetForWrite(IUnitOfWork unitOfWork);

        bool Exists();
    }
}
