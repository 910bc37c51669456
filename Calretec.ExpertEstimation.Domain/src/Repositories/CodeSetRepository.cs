/*
 * Repository for CodeSets with all behaviour inherited from SerialWriteAccessRepository. The
 * constructor passes its controller and session factory to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CodeSetRepository : SerialWriteAccessRepository<CodeSets>, ICodeSetRepository
    {
        public CodeSetRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
