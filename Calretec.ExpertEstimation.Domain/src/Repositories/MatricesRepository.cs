/*
 * Repository for Matrices built wholly on SerialWriteAccessRepository. Its constructor passes the
 * controller and the session factory on to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class MatricesRepository : SerialWriteAccessRepository<Matrices>, IMatricesRepository
    {
        public MatricesRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
