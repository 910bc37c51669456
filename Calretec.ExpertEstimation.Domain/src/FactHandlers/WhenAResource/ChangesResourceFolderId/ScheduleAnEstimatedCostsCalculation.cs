/*
 * Schedules an estimated-costs calculation for the project whenever an allocated resource's folder
 * id changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesResourceFolderId
{
    public class ScheduleAnEstimatedCostsCalculation: EventHandlerBase, IHandle<AllocatedResourceFolderIdChanged>, IHandleFacts
    {
        public ScheduleAnEstimatedCostsCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(AllocatedResourceFolderIdChanged fact)
        {
            // Only the project id is passed, with no resource ids, and the call is made once for
            // every fact.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts, false);
        }
    }
}
