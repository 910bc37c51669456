/*
 * Turns each updated resource code allocation fact into one client message on the unit of work.
 * Handle passes the fact's project id, code set id and codes to a private helper. The helper
 * builds the resource allocation data through the dto service and queues the message.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasResourceAllocationsUpdated;

public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCodeAllocationUpdated>
{
    private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

    public QueueMessageToClients(IUnitOfWork unitOfWork, ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
    {
        _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
    }

    public void Handle(ResourceCodeAllocationUpdated fact)
    {
        QueueClientMessage(fact.ProjectId, fact.CodeSetId, fact.Codes);
    }

    /// <summary>
    /// The helper takes plain values instead of the fact, so it depends only on an id pair and a
    /// code array.
    /// </summary>
    private void QueueClientMessage(Guid projectId, Guid codeSetId, ICode[] codes)
    {
        UnitOfWork.QueueMessage(new ResourceCodeAllocationUpdateMessage(projectId, codeSetId, _codeAllocationDtoDomainService.GetResourceAllocations(codes)));
    }
}
