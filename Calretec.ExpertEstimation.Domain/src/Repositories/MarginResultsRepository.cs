/*
 * Ties MarginResults aggregates to SerialWriteAccessRepository. It declares no members, and its
 * constructor forwards the aggregate controller and session factory.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class MarginResultsRepository : SerialWriteAccessRepository<MarginResults>, IMarginResultsRepository
    {
        public MarginResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
