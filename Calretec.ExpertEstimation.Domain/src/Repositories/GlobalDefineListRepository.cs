/*
 * Exposes GlobalDefines aggregates through the SerialWriteAccessRepository base. No behaviour is
 * added, and the constructor forwards both of its arguments as given.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class GlobalDefineListRepository : SerialWriteAccessRepository<GlobalDefines>, IGlobalDefineListRepository
    {
        public GlobalDefineListRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
