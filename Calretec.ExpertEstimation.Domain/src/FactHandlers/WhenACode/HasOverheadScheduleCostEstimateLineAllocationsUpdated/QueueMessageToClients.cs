/*
 * Turns each updated overhead schedule cost estimate line allocation fact into one client message
 * on the unit of work. The message carries the project id, the code set id and line allocation
 * data built by the dto service from the fact's codes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasOverheadScheduleCostEstimateLineAllocationsUpdated;

public class QueueMessageToClients : EventHandlerBase,
                                     IHandle<OverheadScheduleCostEstimateLineAllocationsUpdated>
{
    private readonly ICodeAllocationDtoDomainService _codeAllocationsDtoDomainService;

    public QueueMessageToClients(ICodeAllocationDtoDomainService codeAllocationsDtoDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
    {
        _codeAllocationsDtoDomainService = codeAllocationsDtoDomainService;
    }

    public void Handle(OverheadScheduleCostEstimateLineAllocationsUpdated fact)
    {
        // The line-allocation variant of the dto service is used here, not the schedule-item one.
        UnitOfWork.QueueMessage(new OverheadScheduleCostEstimateLineAllocationsUpdatedMessage(fact.ProjectId, fact.CodeSetId, _codeAllocationsDtoDomainService.GetOverheadScheduleCostEstimateLineAllocations(fact.Codes)));
    }
}
