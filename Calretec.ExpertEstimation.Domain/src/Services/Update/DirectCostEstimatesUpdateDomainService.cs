/*
 * Switches what a direct cost estimate represents and rescales its line quantities to match.
 * SetEstimateRepresentsAndAdjustQuantities loads the project's aggregate for writing through the
 * unit of work and finds the estimate by id. It then calls AdjustLineQuantities, which fetches
 * that estimate's stored calculation result and hands the rescaling to CostEstimateHelper. Only
 * after that does it store the new represents value and raise ShardChanged.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Helpers.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class DirectCostEstimatesUpdateDomainService
        : CostEstimatesUpdateDomainService<DirectCostEstimateAggregate>, IDirectCostEstimatesUpdateDomainService
    {
        /// <summary>
        /// Supplies the stored calculation result that the quantity adjustment is based on.
        /// </summary>
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _calcResultQueryService;

        public DirectCostEstimatesUpdateDomainService(
            IUnitOfWork unitOfWork,
            ICostEstimateAggregateRepository<DirectCostEstimateAggregate> costEstimateAggregateRepository,
            IFormulaFactory<CostEstimateLineCalculationContext> formulaFactory,
            IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
            IDirectCostEstimateCalculationResultsQueryDomainService calcResultQueryService)
            : base(unitOfWork, costEstimateAggregateRepository, formulaFactory, formulaTransformer)
            => _calcResultQueryService = calcResultQueryService;

        /// <summary>
        /// Checks both preconditions before touching any line: a null parent quantity throws
        /// ArgumentException, and a missing calculation result throws ExpertEstimationException.
        /// </summary>
        protected void AdjustLineQuantities(Guid projectId, IEnumerable<ICostEstimateLine> lines, Guid costEstimateId, decimal? parentQuantity, Enums.EstimateRepresents newRepresents)
        {
            if (!parentQuantity.HasValue)
                throw new ArgumentException("Parent quantity must be provided.", nameof(parentQuantity));

            var costEstimateCalcResult = _calcResultQueryService.GetCostEstimateCalculationResult(projectId, costEstimateId);

            if (costEstimateCalcResult is null)
                throw new ExpertEstimationException($"Calculation result for CostEstimateId {costEstimateId} not found.");

            CostEstimateHelper.AdjustLineQuantitiesForEstimateRepresents(newRepresents, lines, costEstimateCalcResult, parentQuantity.Value);
        }

        public override ICostEstimate SetEstimateRepresentsAndAdjustQuantities(
            Guid projectId, Guid costEstimateId, Enums.EstimateRepresents newRepresents, decimal? parentQuantity)
        {
            var costEstimateAggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);

            // An id that is not in this project's aggregate throws before anything is changed.
            if (!costEstimateAggregate.ItemsById.TryGetValue(costEstimateId, out var costEstimate))
                throw new ExpertEstimationException("Cost Estimate not found.");

            // Runs before EstimateRepresents is reassigned, so if it throws, the estimate keeps
            // its old represents value.
            AdjustLineQuantities(projectId, costEstimate.Lines, costEstimateId, parentQuantity, newRepresents);

            costEstimate.EstimateRepresents = newRepresents;
            // The fact carries the changed estimate itself.
            DomainFacts.Raise(new ShardChanged(costEstimate));

            return costEstimate;
        }
    }
}
