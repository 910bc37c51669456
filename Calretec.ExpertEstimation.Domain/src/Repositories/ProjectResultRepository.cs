/*
 * Project result repository on the serial-write base that adds a batch read by id.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectResultRepository : SerialWriteAccessRepository<ProjectResult>, IProjectResultRepository
    {
        public ProjectResultRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }

        /// <summary>
        /// Reads each id separately with the false flag, keeping the input order, so a repeated id
        /// gives repeated entries and an empty array gives an empty result.
        /// </summary>
        public ProjectResult[] GetMany(Guid[] ids) =>
            ids.Select(i => GetForRead(i, false)).ToArray();
    }
}
