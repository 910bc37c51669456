/*
 * Reverses a resource substitution in quoters' independent cost estimates by setting each affected
 * line back to the resource id mapped to its line id. Quotation comparisons are loaded for write
 * and flattened to their quoters. Each quoter that has an independent estimate is converted to an
 * entity, edited, and written back with UpdateCostEstimateLineResources. Project locks from the
 * undo context block the change for a locked quoter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Resources;

public class UndoQuoteResourceSubstitutionStep : UndoableOperationStep
{
    private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

    public UndoQuoteResourceSubstitutionStep(IUnitOfWork unitOfWork, IQuotationComparisonControllerService quotationComparisonControllerService) : base(unitOfWork)
    {
        _quotationComparisonControllerService = quotationComparisonControllerService;
    }

    public Guid ProjectId { get; set; }
    public IDictionary<Guid, Guid?> ResourceIdByCostEstimateLineId { get; set; }

    public override bool Execute(UndoContext context)
    {
        // With a null or empty map there is nothing to undo, so no comparisons are loaded.
        if (ResourceIdByCostEstimateLineId == null || ResourceIdByCostEstimateLineId.Any() is false)
        {
            return true;
        }

        var quotationComparisons = _quotationComparisonControllerService
            .GetForWrite(ProjectId, UnitOfWork)
            .SelectMany(c => c.QuoterList.Quoters);

        var lockedRecordIds = context.ProjectLocks.Select(l => l.RecordId).ToHashSet();

        foreach (var quoter in quotationComparisons)
        {
            if (quoter.IndependentCostEstimate is null)
            {
                continue;
            }

            var entity = quoter.IndependentCostEstimate.ToEntity();

            var lines = entity.Lines.OfType<CostEstimateLine>()
                .Where(line => ResourceIdByCostEstimateLineId.ContainsKey(line.Id))
                .ToList();

            if (lines.Any() is false)
            {
                continue;
            }

            // The lock is tested only for quoters that own at least one mapped line, so a locked
            // quoter without such lines does not stop the undo. Quoters handled before the throw
            // have already been updated.
            if (lockedRecordIds.Contains(quoter.Id))
            {
                throw new ExpertEstimationException(
                    $"Undo substitution cannot be performed because the Quoter '{quoter.Name}' or its Cost Estimate is locked.");
            }

            foreach (var line in lines)
            {
                // A null mapped value leaves the line with no resource.
                line.SetResource(ResourceIdByCostEstimateLineId[line.Id], null);
            }
            // The entity's full line collection is passed, not just the edited lines.
            quoter.UpdateCostEstimateLineResources(ProjectId, entity.Lines);
        }

        return true;
    }
}
