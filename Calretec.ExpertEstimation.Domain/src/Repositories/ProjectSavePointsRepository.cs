using System;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Repository for ProjectSavePoints that adds nothing to SerialWriteAccessRepository. Its
    /// constructor forwards the controller and session factory to the base.
    /// </summary>
    public class ProjectSavePointsRepository : SerialWriteAccessRepository<ProjectSavePoints>, IProjectSavePointsRepository
    {
        public ProjectSavePointsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
