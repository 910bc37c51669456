/*
 * Undoes a paste of cost estimate lines into overhead schedule items. It builds one revert request
 * and hands it to the overhead item update service, which removes the pasted line ids from each
 * item and restores that item's earlier estimate. ProjectId and both dictionaries must be set
 * before Execute runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Overhead;

public class UndoCostEstimateAppendPasteStep : UndoableOperationStep
{
    private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;

    public UndoCostEstimateAppendPasteStep(IUnitOfWork unitOfWork, IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService) : base(unitOfWork)
    {
        _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
    }

    public Guid ProjectId { get; set; }
    public Dictionary<Guid, Guid[]> PastedLineIdsByScheduleItemId { get; set; }
    public Dictionary<Guid, CostEstimateDto> PreviousEstimatePerItemId { get; set; }

    public override bool Execute(UndoContext context)
    {
        // Each id array is copied with ToArray into a new dictionary with the same keys, so the
        // request does not share the step's arrays. The estimate dictionary is passed on as it is.
        var request = new RevertOverheadCostScheduleCostEstimateLinesPasteRequest
        {
            LineIdsToRemovePerScheduleItem = PastedLineIdsByScheduleItemId.ToDictionaryWithCapacity(k => k.Key, v => v.Value.ToArray()),
            RestoreEstimatePerItem = PreviousEstimatePerItemId
        };
            
        _overheadCostScheduleItemUpdateDomainService.RevertCostEstimateLinesPaste(ProjectId, request);
        // The step reports success whenever the service call returns.
        return true;
    }
}
