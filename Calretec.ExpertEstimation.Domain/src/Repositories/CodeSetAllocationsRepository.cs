/*
 * Ties CodeSetAllocationsResult aggregates to the SerialWriteAccessRepository base. No members are
 * added, and the constructor forwards both dependencies as given.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CodeSetAllocationsRepository : SerialWriteAccessRepository<CodeSetAllocationsResult>, ICodeSetAllocationsRepository
    {
        public CodeSetAllocationsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
