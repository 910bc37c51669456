/*
 * Repository for ProjectMessages built entirely on SerialWriteAccessRepository. The constructor
 * only hands the aggregate controller and the session factory to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectMessagesRepository : SerialWriteAccessRepository<ProjectMessages>, IProjectMessagesRepository
    {
        public ProjectMessagesRepository(
            IAggregateController aggregateController,
            Func<ISession> sessionFactory)
            : base(aggregateController, sessionFactory)
        {
        }
    }
}
