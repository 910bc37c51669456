/*
 * Restores overhead allocations that were removed. Each saved percentage is reapplied to its
 * overhead item and direct item pair through the overhead item update service, with one call per
 * saved entry.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.OverheadAllocations;

public class UndoOverheadAllocationRemoveStep : UndoableOperationStep
{
    private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;

    public UndoOverheadAllocationRemoveStep(IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
    {
        _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
    }

    public Guid ProjectId { get; set; }
    public UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto[] Allocations { get; set; }

    public override bool Execute(UndoContext context)
    {
        // Entries are applied in array order, and an empty array makes no calls but still returns
        // true. Each call passes Id, DirectId and PercentageAllocated, so an entry holding 25 sets
        // PercentageAllocated back to 25 for that pair.
        foreach (var allocationUpdate in Allocations)
        {
            _overheadCostScheduleItemUpdateDomainService.ReallocateDirectScheduleItem(ProjectId,
                allocationUpdate.Id, allocationUpdate.DirectId, allocationUpdate.PercentageAllocated);
        }
        return true;
    }
}
