/*
 * Adds to the shared serial-write repository a read of every stored SpreadResults within one
 * session.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Calculated spread results of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class SpreadResultsRepository : SerialWriteAccessRepository<SpreadResults>, ISpreadResultsRepository
    {
        /// <summary>
        /// The base class keeps its controller private, so GetAll holds its own reference.
        /// </summary>
        private readonly IAggregateController _aggregateController;

        public SpreadResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
            _aggregateController = aggregateController;
        }

        /// <summary>
        /// All reads share one session, where the base GetForRead opens one per id. Null results
        /// are dropped, and copies written in the current unit of work are not consulted.
        /// </summary>
        public SpreadResults[] GetAll() =>
            ExecuteSession(s => s.GetIds<SpreadResults>()
                .Select(id => _aggregateController.GetForRead<SpreadResults>(id, s))
                .Where(r => r != null)
                .ToArray());
    }
}
