/*
 * Gives access to the one ProjectFolders aggregate stored under ProjectFolders.KnownId, so callers
 * read it, write it or test for it without supplying an id. Each method forwards to the
 * RootAggregateSerialWriteAccessRepository base with that fixed id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public sealed class ProjectFoldersRepository : RootAggregateSerialWriteAccessRepository<ProjectFolders>, IProjectFoldersRepository
    {
        public ProjectFoldersRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }

        public ProjectFolders GetForRead()
        {
            return GetForRead(Entities.ProjectFoldersAggregate.ProjectFolders.KnownId, false);
        }

        /// <summary>
        /// The caller's unit of work goes to the base unchanged, so write access is tied to that
        /// unit rather than to one opened here.
        /// </summary>
        public ProjectFolders GetForWrite(IUnitOfWork unitOfWork)
        {
            return GetForWrite(Entities.ProjectFoldersAggregate.ProjectFolders.KnownId, unitOfWork);
        }

        public bool Exists()
        {
            return Contains(Entities.ProjectFoldersAggregate.ProjectFolders.KnownId);
        }
    }
}
