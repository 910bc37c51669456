/*
 * Forwards a newly added report configuration to clients by wrapping the fact's DTO in a queued
 * message.
 */
using Calretec.ExpertEstimation.Domain.Facts.ReportConfigurations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ReportConfigurations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAReportConfiguration.GetsAdded
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<ReportConfigurationAdded>, IHandleFacts
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ReportConfigurationAdded fact)
        {
            // The fact's DTO is passed straight through, with no lookup or translation here.
            var message = new ReportConfigurationAddedMessage(fact.Dto);
            UnitOfWork.QueueMessage(message);
        }
    }
}
