/*
 * Repository for ArchiveProject aggregates that can also add or update one by id from raw bytes.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IArchiveProjectsRepository : IRepository<ArchiveProject>
    {
        void Update(Guid id, byte[] data);
        void Add(Guid id, byte[] data);
    }
}
