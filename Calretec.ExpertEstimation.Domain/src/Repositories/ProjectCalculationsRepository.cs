/*
 * Serves ProjectCalculations aggregates through SerialWriteAccessRepository alone. Its constructor
 * passes the aggregate controller and the session factory to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectCalculationsRepository : SerialWriteAccessRepository<ProjectCalculations>, IProjectCalculationsRepository
    {
        public ProjectCalculationsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
