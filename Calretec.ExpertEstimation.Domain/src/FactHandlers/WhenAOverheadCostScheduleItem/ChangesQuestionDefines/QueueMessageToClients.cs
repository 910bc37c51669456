/*
 * Sends clients the updated question defines of an overhead schedule item as soon as the fact
 * arrives.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuestionDefines
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemQuestionDefinesUpdated>
    {
        private readonly IQuestionDefineDtoDomainService _questionDefineDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IQuestionDefineDtoDomainService questionDefineDtoDomainService) : base(unitOfWork)
        {
            _questionDefineDtoDomainService = questionDefineDtoDomainService;
        }

        public void Handle(OverheadCostScheduleItemQuestionDefinesUpdated fact)
        {
            // Unlike the batching handlers, every fact queues its own message. The defines are
            // turned into DTOs by the injected service at this point, and the message carries the
            // fact's project and schedule item ids.
            UnitOfWork.QueueMessage(new ScheduleItemQuestionDefinesUpdatedMessage(fact.ProjectId, fact.ScheduleItemId, _questionDefineDtoDomainService.ToDto(fact.QuestionDefines)));
        }
    }
}
