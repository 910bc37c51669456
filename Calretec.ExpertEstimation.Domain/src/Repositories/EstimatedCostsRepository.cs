/*
 * Repository for EstimatedCosts built only on SerialWriteAccessRepository. Its constructor hands
 * the aggregate controller and session factory to the base class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class EstimatedCostsRepository : SerialWriteAccessRepository<EstimatedCosts>, IEstimatedCostsRepository
    {
        public EstimatedCostsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
