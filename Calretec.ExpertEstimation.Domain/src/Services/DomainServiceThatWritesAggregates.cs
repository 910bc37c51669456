/*
 * Base for domain services that modify aggregates: it keeps the unit of work given at construction
 * and exposes it read-only.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public abstract class DomainServiceThatWritesAggregates : DomainService
    {
        protected DomainServiceThatWritesAggregates(IUnitOfWork unitOfWork)
        {
            UnitOfWork = unitOfWork;
        }
        
        public IUnitOfWork UnitOfWork { get; private set; }
    }
}
