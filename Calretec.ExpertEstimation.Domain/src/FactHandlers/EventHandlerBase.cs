/*
 * Abstract base for fact handlers; it keeps the unit of work given to its constructor so
 * subclasses can queue messages or schedule calculations on it.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers
{
    public abstract class EventHandlerBase : IHandleFacts
    {
        protected EventHandlerBase(IUnitOfWork unitOfWork)
        {
            UnitOfWork = unitOfWork;
        }
        public IUnitOfWork UnitOfWork { get; private set; }
    }
}
