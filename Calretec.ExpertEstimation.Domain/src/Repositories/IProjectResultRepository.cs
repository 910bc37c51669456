/*
 * Serial write access repository for project results that can also load several by id at once.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectResultRepository : ISerialWriteAccessRepository<ProjectResult>
    {
        ProjectResult[] GetMany(Guid[] ids);
    }
}
