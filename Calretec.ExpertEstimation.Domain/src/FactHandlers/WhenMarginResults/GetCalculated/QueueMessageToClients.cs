/*
 * Queues a ProjectMarginsUpdatedMessage on the unit of work each time project margin results are
 * calculated, carrying the project id and the margin total.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectMargins;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMarginResults.GetCalculated
{
    
    /// <summary>
    /// Listens and handles the <see cref="ProjectMarginsResultsCalculated"/> event and  informing interested clients the project margins have been updated
    /// </summary>
    public class QueueMessageToClients: EventHandlerBase,
        IHandle<ProjectMarginsResultsCalculated>,
        IHandleFacts
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
            
        }

        public void Handle(ProjectMarginsResultsCalculated fact)
        {
            // Only MarginTotal is taken from the results. MarginResults and ProjectMarginResults
            // are read without a null check, so both must be set on the fact.
            UnitOfWork.QueueMessage(new ProjectMarginsUpdatedMessage
            (
                fact.ProjectId,
                fact.MarginResults.ProjectMarginResults.MarginTotal
            ));
        }
    }
}
