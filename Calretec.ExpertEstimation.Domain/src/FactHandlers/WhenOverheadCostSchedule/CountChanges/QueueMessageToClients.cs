/*
 * When the number of overhead cost schedule items changes, queues a message telling clients of the
 * project whether the schedule now has any items. Only that flag and the project id are sent, not
 * the items themselves.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.CountChanges
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleCountChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleCountChanged fact)
        {
            OverheadCostScheduleCountChangedMessage
                message =
                    new OverheadCostScheduleCountChangedMessage(
                        fact.ProjectId,
                        fact.HasOverheadCostScheduleItems);
            UnitOfWork.QueueMessage(message);
        }
    }
}
