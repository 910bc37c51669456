/*
 * Repository for ProjectPolicies whose behaviour all comes from SerialWriteAccessRepository. The
 * constructor passes both of its dependencies to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectPoliciesRepository : SerialWriteAccessRepository<ProjectPolicies>, IProjectPoliciesRepository
    {
        public ProjectPoliciesRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        { }
    }
}
