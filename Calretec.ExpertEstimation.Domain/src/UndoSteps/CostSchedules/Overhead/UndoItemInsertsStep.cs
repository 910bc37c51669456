/*
 * Undoes the insertion of overhead cost schedule items by deleting the inserted item ids through
 * the overhead deletion service.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Overhead;

public class UndoItemInsertsStep : UndoableOperationStep
{
    private readonly IOverheadCostScheduleDeletionDomainService _deletionDomainService;

    public UndoItemInsertsStep(IUnitOfWork unitOfWork, IOverheadCostScheduleDeletionDomainService deletionDomainService) : base(unitOfWork)
    {
        _deletionDomainService = deletionDomainService;
    }

    public Guid ProjectId { get; set; }
    public Guid[] InsertedItems { get; set; }

    public override bool Execute(UndoContext context)
    {
        var deleteResult = _deletionDomainService.RemoveItems(ProjectId, InsertedItems);
        // The undo counts as done only when NullOrNone holds for the result's rejection reasons.
        // Any listed reason makes Execute return false.
        return deleteResult.ReasonsWhyDeleteWasRejected.NullOrNone();
    }
}
