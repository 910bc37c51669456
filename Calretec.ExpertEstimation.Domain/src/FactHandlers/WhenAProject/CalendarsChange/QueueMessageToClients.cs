/*
 * Queues a ProjectCalendarsChangedMessage for each calendars-changed fact, carrying the project id
 * and the project's new calendars.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalendarsChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectCalendarsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectCalendarsChanged fact)
        {
            // ToArray materialises NewCalendars into a new array when the message is built.
            UnitOfWork.QueueMessage(new ProjectCalendarsChangedMessage(fact.ProjectId, fact.NewCalendars.ToArray()));
        }
    }
}
