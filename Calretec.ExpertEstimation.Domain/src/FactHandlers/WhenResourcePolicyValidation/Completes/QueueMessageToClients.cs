/*
 * Turns the policy validation results of each ResourcePolicyValidationCompleted fact into DTOs
 * through a domain service, then queues one ResourcePolicyValidationCompletedMessage per fact for
 * the fact's project. Nothing is accumulated between facts, so two completed validations give two
 * messages.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResourcePolicyValidation.Completes
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourcePolicyValidationCompleted>
    {
        private readonly IResourcePolicyValidationResultDtoDomainService _resourcePolicyValidationResultDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            IResourcePolicyValidationResultDtoDomainService resourcePolicyValidationResultDtoDomainService) : base(unitOfWork)
        {
            _resourcePolicyValidationResultDtoDomainService = resourcePolicyValidationResultDtoDomainService;
        }
        public void Handle(ResourcePolicyValidationCompleted fact)
        {
            // The message is built from these DTOs, not from the fact's own result objects.
            var results = _resourcePolicyValidationResultDtoDomainService.ToDtos(fact.PolicyValidationResults);

            UnitOfWork.QueueMessage(new ResourcePolicyValidationCompletedMessage(fact.ProjectId, results));
        }
    }
}
