/*
 * Serves MatricesCalculationResults aggregates entirely through SerialWriteAccessRepository. The
 * constructor forwards the aggregate controller and session factory unchanged, and the class
 * declares no members of its own.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class MatricesCalculationResultsRepository : SerialWriteAccessRepository<MatricesCalculationResults>, IMatricesCalculationResultsRepository
    {
        public MatricesCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
