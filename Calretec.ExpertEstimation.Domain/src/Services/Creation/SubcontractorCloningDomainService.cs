/*
 * Copies a subcontractor inside a subcontractor comparison, adds the copy to that comparison and
 * returns it as a DTO. CloneSubcontractor loads the comparison, and Clone builds the new entity
 * with a fresh id and a name derived from the source name and every name already in the
 * comparison. A self-performing source cloned with directClone false becomes a quote: each item's
 * rate is the schedule item's estimated total divided by its quantity, and every cost estimate is
 * replaced by an empty one. In every other case rates and cost estimate lines are copied, though
 * every item still gets a new id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Copies a subcontractor within a quote comparison under a name no other subcontractor in that
    /// comparison uses, either as an calvetro copy or as a quote derived from a self-performed entry.
    /// </summary>
    public sealed class SubcontractorCloningDomainService : SubcontractorComparisonDomainServiceBase,
        ISubcontractorCloningService
    {
        /// <summary>
        /// Read only when a self-performing subcontractor is turned into a quote, to supply each
        /// schedule item's total and quantity.
        /// </summary>
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;

        public SubcontractorCloningDomainService(IUnitOfWork unitOfWork,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService) : base(
            unitOfWork, subcontractorComparisonRepository)
        {
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
        }

        /// <summary>
        /// Clone runs before AddSubcontractor, so the name list it checks does not yet include the
        /// copy. ToDto runs after the add and looks the copy up by its new id.
        /// </summary>
        public CloneSubcontractorResponse CloneSubcontractor(Guid projectId, Guid subcontractorComparisonId,
            Guid subcontractorToCloneId, bool directClone)
        {
            var subcontractorComparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);
            var newSubcontractor = Clone(projectId, subcontractorComparisonId, subcontractorToCloneId, directClone);

            subcontractorComparison.AddSubcontractor(projectId, newSubcontractor);

            return new CloneSubcontractorResponse
            {
                NewSubcontractor =
                    _subcontractorComparisonDtoDomainService.ToDto(projectId, subcontractorComparisonId,
                        newSubcontractor.Id)
            };
        }

        private Subcontractor Clone(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId,
            bool directClone)
        {
            var subcontractorComparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);
            // The pattern match throws both when nothing is found and when the result is not a
            // Subcontractor.
            if (!(GetSubcontractor(projectId, subcontractorComparisonId, subcontractorId) is Subcontractor subcontractor))
            {
                throw new ExpertEstimationException($"Subcontractor with Id {subcontractorId} was not found");
            }

            // Every existing name, the source's own included, is passed to ToUniqueString to
            // derive the copy's name.
            var nameTaken = subcontractorComparison.Subcontractors.Select(existingSubcontractor => existingSubcontractor.Name)
                .ToArray();
            var newId = Guid.NewGuid();
            var newName = subcontractor.Name.ToUniqueString(nameTaken);
            // directClone true forces a plain copy even for a self-performing source. A source
            // that is not self-performing is always copied plainly.
            var cloned = subcontractor.IsSelfPerformingSubcontractor && !directClone
                ? AsSubcontractor(projectId, subcontractor, newId, newName)
                : DirectClone(subcontractor, newId, newName);

            return cloned;
        }

        /// <summary>
        /// No rate map is passed, so each item keeps its QuotedRate and cost estimates are copied
        /// line by line.
        /// </summary>
        private static Subcontractor DirectClone(Subcontractor subcontractor, Guid newId, string newName)
        {
            return CloneSubcontractor(subcontractor, newId, newName);
        }

        private Subcontractor AsSubcontractor(Guid projectId, Subcontractor subcontractor, Guid newId, string newName)
        {
            // Any item whose schedule item id ends up missing from the dictionary built here is
            // later given a rate of 0, not null.
            var costScheduleItemIds = subcontractor.Items.Select(item => item.CostScheduleItemId).ToArray();
            var costScheduleItemsById = _directCostScheduleCalculationResultsRepository
                .GetForRead(projectId)
                .ItemsById
                .TryGetMany(costScheduleItemIds)
                .ToDictionaryWithCapacity(item => item.Id);
            var itemQuoterRatesByScheduleItemId = new Dictionary<Guid, decimal?>();
            foreach (var pair in costScheduleItemsById)
            {
                // Example: an estimated total of 1200 and a quantity of 40 give a rate of 30.
                var estimatedTotal = pair.Value.EstimatedTotal;
                var quantity = pair.Value.Quantity;
                // A null total or a null or zero quantity gives a null rate. Add throws if the same
                // schedule item id appears twice.
                itemQuoterRatesByScheduleItemId.Add(pair.Key, quantity == 0 ? (decimal?)null : estimatedTotal / quantity);
            }

            // Passing true replaces every cost estimate with an empty one.
            return CloneSubcontractor(subcontractor, newId, newName, itemQuoterRatesByScheduleItemId, true);
        }

        /// <summary>
        /// With the defaults this is a plain copy. With a rate map, each item's rate comes from the
        /// map, or is 0 when the map has no entry for the item's schedule item id.
        /// </summary>
        private static Subcontractor CloneSubcontractor(Subcontractor subcontractor, Guid newId, string newName,
            IReadOnlyDictionary<Guid, decimal?> itemQuoterRatesByScheduleItemId = null,
            bool emptyCostEstimates = false)
        {
            // Items keep their comparison item and schedule item links, factor, overrides and
            // comments. Each item gets a new Guid, and newId fills two constructor slots.
            var items = subcontractor.Items
                .Select(item => new {item, quotersRate = itemQuoterRatesByScheduleItemId == null
                    ? item.QuotedRate
                    : itemQuoterRatesByScheduleItemId.ContainsKey(item.CostScheduleItemId)
                        ? itemQuoterRatesByScheduleItemId[item.CostScheduleItemId]
                        : 0m})
                .Select(a => new {a.item, a.quotersRate, costEstimate = emptyCostEstimates
                    ? new CostEstimate(a.item.CostEstimate.Mode, a.item.CostEstimate.EstimateRepresents)
                    : CloneCostEstimate(a.item.CostEstimate as CostEstimate)
                })
                .Select(a => new SubcontractorItem(Guid.NewGuid(), subcontractor.SubcontractorComparisonId,
                    a.item.SubcontractorComparisonItemId, a.item.CostScheduleItemId, newId, a.item.Comments,
                    a.item.Factor, a.item.ResourceState, a.item.OverrideQuantity, a.item.OverrideEstimatedQuantity,
                    a.quotersRate, a.item.IndependentCostEstimatePercent, a.costEstimate, newId, a.item.UseQuantityOnly))
                .ToArray();

            // The subcontractor's own cost estimate follows the same rule as the items': either
            // empty with the same mode and EstimateRepresents, or copied.
            var costEstimate = emptyCostEstimates
                ? new CostEstimate(subcontractor.CostEstimate.Mode, subcontractor.CostEstimate.EstimateRepresents)
                : CloneCostEstimate(subcontractor.CostEstimate as CostEstimate);

            // Notes, factor, proportioning and exclusion flags carry over. Only the id, name,
            // items and cost estimate differ from the source.
            return new Subcontractor(newId, subcontractor.SubcontractorComparisonId, newName, subcontractor.Notes,
                subcontractor.Factor, items, costEstimate, subcontractor.IsAutomaticProportioned,
                subcontractor.IsExcluded);
        }

        /// <summary>
        /// Builds new line objects with the same values, including number, formula, resource,
        /// matrix identifier, exclusion, formatting and tags.
        /// </summary>
        private static CostEstimate CloneCostEstimate(CostEstimate costEstimate)
        {
            var costEstimateLines = costEstimate.Lines.Select(costEstimateLine =>
                new CostEstimateLine(costEstimateLine.LineNumber, costEstimateLine.Description,
                    costEstimateLine.EnteredQuantity, costEstimateLine.EnteredProduction, costEstimateLine.EnteredNumber,
                    costEstimateLine.ResourceId, costEstimateLine.MatrixItemIdentifier, costEstimateLine.Formula,
                    costEstimateLine.IsExcluded, costEstimateLine.Highlight, costEstimateLine.IsBold,
                    costEstimateLine.IsUnderlined, costEstimateLine.IsItalics, costEstimateLine.Tags));
            // Mode, both define sets and EstimateRepresents are passed to the new estimate
            // unchanged.
            return new CostEstimate(costEstimateLines, costEstimate.Mode, costEstimate.QuestionDefines,
                costEstimate.ManagedDefines,
                costEstimate.EstimateRepresents);
        }
    }
}
