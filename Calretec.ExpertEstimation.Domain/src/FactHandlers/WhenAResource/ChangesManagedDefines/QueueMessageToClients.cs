/*
 * Queues a GroupResourceManagedDefinesUpdatedMessage for each managed-defines change on a group
 * resource cost estimate. The message's list DTO is built by the managed defines DTO service from
 * the fact's project id and defines.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesManagedDefines
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<GroupResourceCostEstimateManagedDefinesChanged>, IHandleFacts
    {
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IManagedDefinesDtoDomainService managedDefinesDtoDomainService) : base(unitOfWork)
        {
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        public void Handle(GroupResourceCostEstimateManagedDefinesChanged fact)
        {
            // No batching or queued flag is used here, so every fact queues its own message, even
            // if several facts concern the same group resource.
            UnitOfWork.QueueMessage(new GroupResourceManagedDefinesUpdatedMessage(
                fact.ProjectId,
                fact.GroupResourceId,
                _managedDefinesDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines)));
        }
    }
}
