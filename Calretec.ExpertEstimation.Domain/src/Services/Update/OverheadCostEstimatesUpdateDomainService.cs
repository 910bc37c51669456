/*
 * Changes what an overhead cost estimate represents and rescales its line quantities to match.
 * SetEstimateRepresentsAndAdjustQuantities loads the estimate for writing and calls
 * AdjustLineQuantities. That method requires a parent quantity and the estimate's existing
 * calculation result, then hands both to CostEstimateHelper. EstimateRepresents is changed and a
 * ShardChanged fact is raised only after the lines are adjusted. All other update behaviour comes
 * from the CostEstimatesUpdateDomainService base.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Helpers.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Defines a Domain Service that handles updating Overhead (Indirect) Cost Estimates.
    /// </summary>
    public class
        OverheadCostEstimatesUpdateDomainService : CostEstimatesUpdateDomainService<OverheadCostEstimateAggregate>
            , IOverheadCostEstimatesUpdateDomainService
    {
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _calcResultQueryService;

        public OverheadCostEstimatesUpdateDomainService(IUnitOfWork unitOfWork, ICostEstimateAggregateRepository<OverheadCostEstimateAggregate> costEstimateAggregateRepository, IFormulaFactory<CostEstimateLineCalculationContext> formulaFactory, IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer, IOverheadCostEstimateCalculationResultsQueryDomainService calcResultQueryService) : base(unitOfWork, costEstimateAggregateRepository, formulaFactory, formulaTransformer)
        {
            _calcResultQueryService = calcResultQueryService;
        }

        protected void AdjustLineQuantities(Guid projectId, IEnumerable<ICostEstimateLine> lines, Guid costEstimateId, decimal? parentQuantity, Enums.EstimateRepresents newRepresents)
        {
            // The parameter is nullable to match the override's signature, but null is rejected
            // before any lookup is made.
            if (!parentQuantity.HasValue)
                throw new ArgumentException("Parent quantity must be provided.", nameof(parentQuantity));
            // The helper needs the estimate's last calculation result, so an estimate that has
            // never been calculated cannot be changed.
            var existingCalcResult = _calcResultQueryService.GetCostEstimateCalculationResult(projectId, costEstimateId);

            if (existingCalcResult == null)
                throw new ExpertEstimationException($"Calculation result for CostEstimateId {costEstimateId} not found.");

            CostEstimateHelper.AdjustLineQuantitiesForEstimateRepresents(newRepresents, lines, existingCalcResult, parentQuantity);
        }
        public override ICostEstimate SetEstimateRepresentsAndAdjustQuantities(Guid projectId, Guid costEstimateId, Enums.EstimateRepresents newRepresents, decimal? parentQuantity)
        {
            // Reads from the writable aggregate, so the lines adjusted below and the estimate
            // returned are the instances held for writing in this unit of work.
            if (!_costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetValue(costEstimateId, out var estimate))
            {
                throw new ExpertEstimationException("Cost Estimate not found.");
            }
            // Adjustment runs first, so if it throws, EstimateRepresents keeps its old value and
            // no fact is raised.
            AdjustLineQuantities(projectId, estimate.Lines, costEstimateId, parentQuantity, newRepresents);

            estimate.EstimateRepresents = newRepresents;

            // The fact is raised only once both the lines and EstimateRepresents have been
            // updated.
            DomainFacts.Raise(new ShardChanged(estimate));

            return estimate;
        }
    }
}
