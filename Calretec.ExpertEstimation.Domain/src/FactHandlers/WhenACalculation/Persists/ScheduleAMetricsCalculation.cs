/*
 * Registers as a PersistenceStarted handler through IHandle, receiving the unit of work through
 * its base constructor.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACalculation.Persists
{
    public class ScheduleAMetricsCalculation : EventHandlerBase, IHandle<PersistenceStarted>
    {
        public ScheduleAMetricsCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(PersistenceStarted fact)
        {
        }
    }
}
