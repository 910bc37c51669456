/*
 * Forwards calculated metric totals to clients. The MetricsCalculated fact's results become a map
 * from result id to nullable total, which is wrapped in a MetricsCalculatedMessage with the
 * project id and queued on the unit of work.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMetricResults.GetCalculated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MetricsCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MetricsCalculated fact)
        {
            // Total stays nullable, so a metric with no total is sent as null rather than zero.
            Dictionary<Guid, decimal?>
                totalsById =
                    fact.Results.ToDictionaryWithCapacity(
                        r => r.Id,
                        r => r.Total);
            MetricsCalculatedMessage
                message =
                    new MetricsCalculatedMessage(fact.ProjectId, totalsById);
            UnitOfWork.QueueMessage(message);
        }
    }
}
