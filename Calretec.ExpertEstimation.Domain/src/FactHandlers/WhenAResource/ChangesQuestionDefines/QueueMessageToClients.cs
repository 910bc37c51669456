/*
 * Queues a GroupResourceQuestionDefinesUpdatedMessage for each question-defines update on a group
 * resource. The message carries the project id, the group resource id and the defines converted by
 * the question define DTO service.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesQuestionDefines
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<GroupResourceQuestionDefinesUpdated>, IHandleFacts
    {
        private readonly IQuestionDefineDtoDomainService _questionDefineDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IQuestionDefineDtoDomainService questionDefineDtoDomainService ) : base(unitOfWork)
        {
            _questionDefineDtoDomainService = questionDefineDtoDomainService;
        }

        public void Handle(GroupResourceQuestionDefinesUpdated fact)
        {
            // Runs once per fact with no batching. fact.GroupResource is used without a null
            // check, so a null GroupResource throws here.
            UnitOfWork.QueueMessage(new GroupResourceQuestionDefinesUpdatedMessage(fact.ProjectId, fact.GroupResource.Id, _questionDefineDtoDomainService.ToDto(fact.QuestionDefines)));
        }
    }
}
