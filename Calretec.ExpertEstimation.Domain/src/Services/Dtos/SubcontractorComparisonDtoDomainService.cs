/*
 * Builds read-only DTOs for a project's subcontractor comparisons at three levels: a whole
 * comparison, one subcontractor, or one subcontractor item. The instance ToDto overloads load two
 * aggregates for the project from the repositories: the comparison definitions and the calculation
 * results. They then locate the requested entries by id and throw ExpertEstimationException when a
 * comparison, subcontractor or item is missing. Calculation results are optional at every level. A
 * missing result is passed down as null, and the static CreateDto builders turn it into null, zero
 * or one values. The public static builders can also be called directly by code that already holds
 * the entities.
 */
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public sealed class SubcontractorComparisonDtoDomainService : DomainService, ISubcontractorComparisonDtoDomainService
{
	/// <summary>
	/// Supplies the comparison definitions (subcontractors, items, selection); each instance ToDto
	/// reads it once.
	/// </summary>
	private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
	/// <summary>
	/// Supplies computed totals, ranks and differences; the code tolerates a comparison with no
	/// matching result entry.
	/// </summary>
	private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;

	public SubcontractorComparisonDtoDomainService(
		ISubcontractorComparisonRepository subcontractorComparisonRepository,
		ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository)
	{
		this._subcontractorComparisonRepository = subcontractorComparisonRepository;
		this._subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
	}

	/// <summary>
	/// Finds the comparison, then its result under the same id, then maps every item and every
	/// subcontractor against that shared result.
	/// </summary>
	public SubcontractorComparisonDto ToDto(Guid projectId, Guid subcontractorComparisonId)
	{
		SubcontractorComparisons comparisons = this._subcontractorComparisonRepository.GetForRead(projectId);
		// FirstOrDefault takes the first match if comparison ids repeat, whereas the
		// SingleOrDefault lookups below throw InvalidOperationException when more than one entry
		// shares the id.
		ISubcontractorComparison comparison = comparisons.Comparisons.FirstOrDefault(c => c.Id == subcontractorComparisonId);

		if (comparison is null)
		{
			throw new ExpertEstimationException(string.Format("Subcontractor Comparison with Id '{0}' was not found.", subcontractorComparisonId));
		}

		SubcontractorComparisonCalculationResults results = this._subcontractorComparisonCalculationResultsRepository.GetForRead(projectId);
		// A missing result leaves this null, which is allowed and yields null totals rather than
		// an error.
		ISubcontractorComparisonCalculationResult result = results.Results.SingleOrDefault(item => item.Id == subcontractorComparisonId);

		SubcontractorComparisonItemDto[] items = comparison.Items.Select(SubcontractorComparisonItemDto.Create).ToArray();

		// ToSubcontractorDto searches the subcontractor list again by id, so two subcontractors
		// with the same id make SingleOrDefault throw there.
		SubcontractorDto[] subcontractors = comparison.Subcontractors.Select(s => SubcontractorComparisonDtoDomainService.ToSubcontractorDto(s.Id, comparison, result)).ToArray();

		return SubcontractorComparisonDtoDomainService.ToDto(comparison, items, subcontractors, result);
	}

	/// <summary>
	/// With no result, the four totals stay null while Rank and PercentDifference become 0, so a
	/// comparison without results reports rank 0 rather than an absent rank.
	/// </summary>
	public static SubcontractorComparisonDto ToDto(
		ISubcontractorComparison comparison,
		SubcontractorComparisonItemDto[] items,
		SubcontractorDto[] subcontractors,
		ISubcontractorComparisonCalculationResult result)
	{
		return new SubcontractorComparisonDto(
			comparison.Id,
			comparison.ItemsLockRecordId,
			comparison.Name,
			comparison.Description,
			comparison.IsConfirmed,
			items,
			subcontractors,
			comparison.SelectedSubcontractorId,
			result?.QuotedTotal,
			result?.SelfPerformingTotal,
			result?.IndependentCostEstimateTotal,
			result?.Total,
			result?.Rank ?? 0,
			result?.PercentDifference ?? 0);
	}

	/// <summary>
	/// Performs the same two lookups as the comparison overload but returns one subcontractor; an
	/// unknown subcontractorId throws with the comparison's name in the message.
	/// </summary>
	public SubcontractorDto ToDto(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId)
	{
		SubcontractorComparisons comparisons = this._subcontractorComparisonRepository.GetForRead(projectId);
		ISubcontractorComparison comparison = comparisons.Comparisons.FirstOrDefault(c => c.Id == subcontractorComparisonId);
		if (comparison is null)
		{
			throw new ExpertEstimationException(string.Format("Subcontractor Comparison with Id '{0}' was not found.", subcontractorComparisonId));
		}

		SubcontractorComparisonCalculationResults subContractorResults = this._subcontractorComparisonCalculationResultsRepository.GetForRead(projectId);
		ISubcontractorComparisonCalculationResult result = subContractorResults.Results.SingleOrDefault(r => r.Id == subcontractorComparisonId);

		return SubcontractorComparisonDtoDomainService.ToSubcontractorDto(subcontractorId, comparison, result);
	}

	/// <summary>
	/// Resolves the subcontractor and, only if a comparison result exists, that subcontractor's own
	/// result, matched by the same subcontractor id.
	/// </summary>
	private static SubcontractorDto ToSubcontractorDto(Guid subcontractorId, ISubcontractorComparison comparison, ISubcontractorComparisonCalculationResult result)
	{
		ISubcontractor subcontractor = comparison.Subcontractors.SingleOrDefault(item => item.Id == subcontractorId);
		if (subcontractor is null)
		{
			throw new ExpertEstimationException(string.Format("Subcontractor with Id '{0}' was not found in Subcontractor Comparison {1}.", subcontractorId, comparison.Name));
		}

		ISubcontractorCalculationResult subcontractorResult = result?.Results.SingleOrDefault(r => r.Id == subcontractorId);
		// Selection is derived by id equality, so if SelectedSubcontractorId matches no
		// subcontractor, every subcontractor DTO reports false.
		bool isSelectedSubcontractor = subcontractor.Id == comparison.SelectedSubcontractorId;

		return SubcontractorComparisonDtoDomainService.CreateDto(subcontractor, subcontractorResult, comparison.Name, isSelectedSubcontractor);
	}

	/// <summary>
	/// Builds one item DTO per subcontractor item; a null subcontractorResult gives items with null
	/// calculated fields and totals defaulted by the single-argument CreateDto.
	/// </summary>
	public static SubcontractorDto CreateDto(ISubcontractor subcontractor,
		ISubcontractorCalculationResult subcontractorResult,
		string subcontractorComparisonName,
		bool isSelectedSubcontractor)
	{
		// Each item's own id is passed back into CreateSubcontractorItemDto, which searches
		// subcontractor.Items again, so the item is found unless two items share an id, in which
		// case SingleOrDefault throws. The comparison name only feeds the not-found message.
		SubcontractorItemDto[] items = subcontractor.Items.Select(i => SubcontractorComparisonDtoDomainService.CreateSubcontractorItemDto(subcontractor.Id,
			i.Id,
			subcontractorComparisonName,
			subcontractor,
			subcontractorResult)).ToArray();

		SubcontractorResultDto result = SubcontractorComparisonDtoDomainService.CreateDto(subcontractorResult);

		return new SubcontractorDto(
			subcontractor.Id,
			subcontractor.Name,
			subcontractor.Notes,
			items,
			isSelectedSubcontractor,
			subcontractor.IsSelfPerformingSubcontractor,
			subcontractor.IsAutomaticProportioned,
			subcontractor.Factor,
			result,
			subcontractor.IsExcluded);
	}

	/// <summary>
	/// Total, quoted-factored, self-performing and independent-estimate totals fall back to 0,
	/// while the allocated total, percentage difference and rank stay null when there is no result.
	/// </summary>
	public static SubcontractorResultDto CreateDto(ISubcontractorCalculationResult subcontractorResult)
	{
		decimal total = subcontractorResult?.Total ?? decimal.Zero;

		decimal quotedTotalFactored = subcontractorResult?.QuotedTotalFactored ?? 0;

		decimal selfPerformingTotal = subcontractorResult?.SelfPerformingTotal ?? 0;

		// The null-conditional covers the whole member chain, so a null subcontractorResult gives
		// 0 without reading IndependentCostEstimateCalculationResult.
		decimal independentCostEstimateTotal = subcontractorResult?.IndependentCostEstimateCalculationResult.Total ?? decimal.Zero;

		decimal? independentCostEstimateAllocatedTotal = subcontractorResult?.IndependentCostEstimateAllocatedTotal;

		decimal? percentageDifference = subcontractorResult?.PercentageDifference;

		int? rank = subcontractorResult?.Rank;

		return new SubcontractorResultDto(
			total,
			quotedTotalFactored,
			selfPerformingTotal,
			independentCostEstimateTotal,
			independentCostEstimateAllocatedTotal,
			percentageDifference,
			rank);
	}

	/// <summary>
	/// Returns the SubcontractorItemDto
	/// </summary>
	public SubcontractorItemDto ToDto(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, Guid itemId)
	{
		// Repeats the comparison and subcontractor resolution of ToSubcontractorDto inline, then
		// narrows to a single item; each missing level throws its own ExpertEstimationException
		// message.
		SubcontractorComparisons comparisons = this._subcontractorComparisonRepository.GetForRead(projectId);
		ISubcontractorComparison comparison = comparisons.Comparisons.FirstOrDefault(c => c.Id == subcontractorComparisonId);
		if (comparison is null)
		{
			throw new ExpertEstimationException(string.Format("Subcontractor Comparison with Id '{0}' was not found.", subcontractorComparisonId));
		}

		SubcontractorComparisonCalculationResults subContractorResults = this._subcontractorComparisonCalculationResultsRepository.GetForRead(projectId);
		ISubcontractorComparisonCalculationResult comparisonResult = subContractorResults.Results.SingleOrDefault(r => r.Id == subcontractorComparisonId);

		ISubcontractor subcontractor = comparison.Subcontractors.SingleOrDefault(s => s.Id == subcontractorId);
		if (subcontractor is null)
		{
			throw new ExpertEstimationException(string.Format("Subcontractor with Id '{0}' was not found in Subcontractor Comparison {1}.", subcontractorId, comparison.Name));
		}
		// This is null when the comparison has no result or the subcontractor has none within it,
		// and either case yields an item DTO with null calculated fields.
		ISubcontractorCalculationResult subcontractorResult = comparisonResult?.Results.SingleOrDefault(r => r.Id == subcontractorId);

		return SubcontractorComparisonDtoDomainService.CreateSubcontractorItemDto(subcontractorId, itemId, comparison.Name, subcontractor, subcontractorResult);
	}

	/// <summary>
	/// Resolves one item and its matching item result; the id and name arguments other than itemId
	/// serve only the not-found message.
	/// </summary>
	private static SubcontractorItemDto CreateSubcontractorItemDto(Guid subcontractorId,
		Guid itemId,
		string subcontractorComparisonName,
		ISubcontractor subcontractor,
		ISubcontractorCalculationResult subcontractorResult)
	{
		ISubcontractorItem item = subcontractor.Items.SingleOrDefault(i => i.Id == itemId);

		if (item is null)
		{
			throw new ExpertEstimationException(string.Format("Item with Id '{0}' was not found in Subcontractor Comparison {1} for Subcontractor {2}.",
				itemId,
				subcontractorComparisonName,
				subcontractor.Name));
		}

		// Item results are keyed by the same id as the subcontractor item itself.
		ISubcontractorItemCalculationResult result = subcontractorResult?.Results.SingleOrDefault(i => i.Id == itemId);

		return SubcontractorComparisonDtoDomainService.CreateDto(item, result);
	}

	/// <summary>
	/// Copies the item's stored inputs unchanged and adds calculated values from result, which may
	/// be null.
	/// </summary>
	public static SubcontractorItemDto CreateDto(ISubcontractorItem item,
		ISubcontractorItemCalculationResult result)
	{
		Guid id = item.Id;
		Guid subcontractorComparisonItemId = item.SubcontractorComparisonItemId;
		Guid costScheduleItemId = item.CostScheduleItemId;
		Guid rateSourceSubcontractorId = item.RateSourceSubcontractorId;
		string comments = item.Comments;
		decimal factor = item.Factor;
		Enums.BaseResourceState resourceState = item.ResourceState;
		decimal? overrideQuantity = item.OverrideQuantity;
		decimal? overrideEstimatedQuantity = item.OverrideEstimatedQuantity;
		decimal? quotedRate = item.QuotedRate;
		// This is the only calculated field here with a non-null fallback: an item with Factor 2
		// and no result still reports effectiveFactor 1.
		decimal effectiveFactor = result?.EffectiveFactor ?? decimal.One;

		decimal? factoredRate = result?.FactoredRate;
		decimal? quotedTotalFactored = result?.QuotedTotalFactored;
		decimal? independentCostEstimatePercent = item.IndependentCostEstimatePercent;
		decimal? independentCostEstimateAllocatedTotal = result?.IndependentCostEstimateAllocatedTotal;
		// As with the independent estimate total above, a null result short-circuits the chain to
		// null before CostEstimateCalculationResult is read.
		decimal? costEstimateCalculationResultTotal = result?.CostEstimateCalculationResult.Total;
		decimal? rate = result?.Rate;
		decimal? total = result?.Total;
		bool useQuantityOnly = item.UseQuantityOnly;

		return new SubcontractorItemDto(
			id,
			subcontractorComparisonItemId,
			costScheduleItemId,
			rateSourceSubcontractorId,
			comments,
			factor,
			resourceState,
			overrideQuantity,
			overrideEstimatedQuantity,
			quotedRate,
			effectiveFactor,
			factoredRate,
			quotedTotalFactored,
			independentCostEstimatePercent,
			independentCostEstimateAllocatedTotal,
			costEstimateCalculationResultTotal,
			rate,
			total,
			useQuantityOnly);
	}
}
