/*
 * Tells clients which report configurations were removed by queuing a message built from the
 * fact's ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.ReportConfigurations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ReportConfigurations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAReportConfiguration.GetsRemoved
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<ReportConfigurationsRemoved>, IHandleFacts
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ReportConfigurationsRemoved fact)
        {
            // Only ids are sent, and the whole set from one fact goes in a single message.
            var message = new ReportConfigurationsRemovedMessage(fact.Ids);
            UnitOfWork.QueueMessage(message);
        }
    }
}
