/*
 * Forwards each question-defines update on a direct cost schedule item to clients as its own
 * message, keeping no state between facts.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuestionDefines
{
    using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Services.Dtos;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemQuestionDefinesUpdated>
    {
        private readonly IQuestionDefineDtoDomainService _questionDefineDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
                                     IQuestionDefineDtoDomainService questionDefineDtoDomainService)
            : base(unitOfWork)
        {
            _questionDefineDtoDomainService = questionDefineDtoDomainService;
        }

        public void Handle(DirectCostScheduleItemQuestionDefinesUpdated fact)
        {
            // The fact's QuestionDefines are converted to DTOs by the injected service and placed
            // in the message with the project and schedule item ids. Each call queues a new
            // message, so nothing is batched.
            UnitOfWork.QueueMessage(new ScheduleItemQuestionDefinesUpdatedMessage(fact.ProjectId, fact.ScheduleItemId, _questionDefineDtoDomainService.ToDto(fact.QuestionDefines)));
        }
    }
}
