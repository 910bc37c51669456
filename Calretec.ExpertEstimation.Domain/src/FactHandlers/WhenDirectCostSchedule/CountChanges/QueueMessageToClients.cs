/*
 * Reacts to a change in a project's direct cost schedule count by queuing one client message on
 * the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.CountChanges
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleCountChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleCountChanged fact)
        {
            // The message carries only the project id and the flag saying whether any schedule
            // items are left.
            var message = new DirectCostScheduleCountChangedMessage(fact.ProjectId, fact.HasDirectCostScheduleItems);
            UnitOfWork.QueueMessage(message);
        }
    }
}
