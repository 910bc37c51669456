/*
 * Turns each re-inserted overhead cost schedule item allocation fact into one client message on
 * the unit of work. The message carries the project id, the code set id and allocation data that
 * the dto service builds from the fact's codes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasOverheadCostScheduleItemAllocationReInserted;

public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemCodeAllocationsReInserted>
{
    private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

    public QueueMessageToClients(IUnitOfWork unitOfWork, ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
    {
        _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
    }

    public void Handle(OverheadCostScheduleItemCodeAllocationsReInserted fact)
    {
        // The allocation data is built from the fact's codes at handling time, before the message
        // is queued.
        UnitOfWork.QueueMessage(new OverheadCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId, _codeAllocationDtoDomainService.GetOverheadCostScheduleItemAllocations(fact.Codes)));
    }
}
