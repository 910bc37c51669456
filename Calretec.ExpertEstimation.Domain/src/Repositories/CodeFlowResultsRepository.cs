/*
 * Repository for CodeFlowResults built wholly on SerialWriteAccessRepository. Its constructor
 * passes the aggregate controller and session factory to the base unchanged.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CodeFlowResultsRepository : SerialWriteAccessRepository<CodeFlowResults>, ICodeFlowResultsRepository
    {
        public CodeFlowResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
