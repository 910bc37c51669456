/*
 * After escalation results are calculated, this handler queues the recalculated direct and
 * overhead cost schedule item results to the client. Each set of results is sent in batches, with
 * one message per batch. All direct schedule batches are queued before any overhead schedule
 * batch.
 */
using Calretec.ExpertEstimation.Domain.Facts.Escalation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEscalationResults.GetCalculated
{
    public class QueueScheduleItemResultsChangedMessageToClient
        : EventHandlerBase,
          IHandle<EscalationResultsCalculated>
    {
        private readonly IDirectCostScheduleQueryDomainService _directCostScheduleQueryDomainService;

        private readonly IOverheadCostScheduleQueryDomainService _overheadCostScheduleQueryDomainService;

        public QueueScheduleItemResultsChangedMessageToClient(IUnitOfWork unitOfWork,
            IDirectCostScheduleQueryDomainService directCostScheduleQueryDomainService,
            IOverheadCostScheduleQueryDomainService overheadCostScheduleQueryDomainService)
            : base(unitOfWork)
        {
            _directCostScheduleQueryDomainService = directCostScheduleQueryDomainService;
            _overheadCostScheduleQueryDomainService = overheadCostScheduleQueryDomainService;
        }

        public void Handle(EscalationResultsCalculated fact)
        {
            var directCostScheduleResults = _directCostScheduleQueryDomainService.GetDirectCostScheduleResults(fact.ProjectId);
            var overheadCostScheduleResults = _overheadCostScheduleQueryDomainService.GetOverheadCostScheduleResults(fact.ProjectId);

            // The values are copied to an array and handed to PerformActionOnBatches with a batch
            // size of 500, which keeps a large schedule's results from going out in a single
            // message.
            directCostScheduleResults.ResultsById.Values.ToArray().PerformActionOnBatches(500, batch =>
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleResultsCalculatedMessage(fact.ProjectId, batch));
            });

            // Overhead results go through the same batching, with their own message type.
            overheadCostScheduleResults.ResultsById.Values.ToArray().PerformActionOnBatches(500, batch =>
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleResultsCalculatedMessage(fact.ProjectId, batch));
            });
        }
    }
}
