/*
 * Creates subcontractor comparisons and subcontractors inside a project's comparison aggregate,
 * either as new objects or rebuilt from reinsert models. Each public method loads the aggregate
 * for writing through the repository with the shared unit of work, builds domain objects, adds
 * them to the aggregate, then returns either ids or DTOs that the DTO domain service builds from
 * ids after the add. New names are made unique against the names already present, while reinserted
 * objects keep their incoming ids and names. Reinsertion raises a CostEstimateLinesAdded fact for
 * each rebuilt cost estimate, and whole-comparison reinsertion also raises one fact listing every
 * reinserted comparison.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Creation;

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

public sealed class SubcontractorComparisonCreationDomainService : SubcontractorComparisonDomainServiceBase, ISubcontractorComparisonCreationDomainService
{
    /// <summary>
    /// Receives only ids, so it is called after the new object has been added to the aggregate.
    /// </summary>
    private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;

    public SubcontractorComparisonCreationDomainService(
        IUnitOfWork unitOfWork, 
        ISubcontractorComparisonRepository subcontractorComparisonRepository, 
        ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService)
        : base(unitOfWork, subcontractorComparisonRepository)
    {
        _subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
    }

    public AddComparisonResponse AddComparison(Guid projectId, SubcontractorComparisonDto dto)
    {
        var aggregate = SubcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork);

        // Existing comparison names, used below so that the new name does not clash with any of
        // them.
        var names = aggregate.Comparisons.Select(c => c.Name).ToArray();

        // The same id is used for the comparison and is also passed to its self-performing
        // subcontractor, and it is the id the DTO lookup uses at the end.
        var id = Guid.NewGuid();

        var selfPerformingSubcontractor = new Subcontractor("Self Performing Subcontractor", id);

        // Names are compared case-insensitively under the current culture, so a requested
        // "Concrete" clashes with an existing "concrete" and gets a " (n)" suffix. The new
        // comparison starts with no items, and its only subcontractor is the self-performing one,
        // which is also the selected one.
        var comparison = new SubcontractorComparison(
            id,
            dto.Name.ToUniqueString(names, StringComparison.CurrentCultureIgnoreCase, " ({0})"),
            dto.Description,
            null,
            new[]
            {
                selfPerformingSubcontractor
            },
            selfPerformingSubcontractor.Id,
            false,
            Guid.NewGuid(),
            null);

        aggregate.AddComparison(comparison);

        var newComparisonDto = _subcontractorComparisonDtoDomainService.ToDto(projectId, id);

        return new AddComparisonResponse
        {
            NewComparison = newComparisonDto
        };
    }

    public ReInsertComparisonsResponse ReinsertComparisons
        (Guid projectId, IReadOnlyCollection<SubcontractorComparisonReinsertModel> dtos)
    {
        var subcontractorComparisons = SubcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork);

        // Collects the rebuilt comparisons for the fact raised after the loop and for the returned
        // ids.
        var reInsertedComparisons = new List<ISubcontractorComparison>(dtos.Count);

        foreach (var dto in dtos)
        {
            // The check is run by DomainChecks before its CanReinsert flag is read. A failing
            // model throws, and comparisons added in earlier iterations are already in the
            // aggregate by then.
            var checkResult = new CanBeReinsertedCheck(projectId, dto);

            DomainChecks.Check(checkResult);

            if (!checkResult.CanReinsert)
            {
                throw new ExpertEstimationException("One or more of the subcontractor comparison's dependencies is missing.");
            }

            // Items are rebuilt with the model's own comparison id as their parent, not a new id.
            var items = dto.Items.Select(i => new SubcontractorComparisonItem(
                i.Id,
                dto.Id,
                i.CostScheduleItemId,
                i.ResourceId,
                i.Quantity,
                i.EstimatedQuantity)).ToArray();

            // The shared helper also raises CostEstimateLinesAdded for every cost estimate it
            // rebuilds.
            var subcontractors = dto.Subcontractors.Select(s => CreateSubcontractorForReinsertion(projectId, s, dto.Id)).ToArray();

            // Keeps the incoming id, name, selected subcontractor and quoted resources, with no
            // uniqueness step on the name.
            var comparison = new SubcontractorComparison(
                dto.Id,
                dto.Name,
                dto.Description,
                items,
                subcontractors,
                dto.SelectedSubcontractorId,
                false,
                Guid.NewGuid(),
                dto.QuotedResourceIds);

            reInsertedComparisons.Add(comparison);
            subcontractorComparisons.AddComparison(comparison);
        }

        // Raised once, after the loop, and only if every model passed its check.
        DomainFacts.Raise(new SubcontractorComparisonsReinserted(projectId, reInsertedComparisons.ToArray()));

        var response = new ReInsertComparisonsResponse
        {
            ReInsertedComparisonIds = reInsertedComparisons.Select(c => c.Id).ToList()
        };

        return response;
    }

    public AddSubcontractorResponse AddSubcontractor(Guid projectId, Guid subcontractorComparisonId, SubcontractorDto dto, bool copySelfPerformedCostEstimates)
    {
        var comparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

        var names = comparison.Subcontractors.Select(c => c.Name).ToArray();

        // The id is created first because the subcontractor's items must carry it.
        var id = Guid.NewGuid();

        var subcontractorItems = GetItemsForNewSubcontractor(projectId, id, comparison, copySelfPerformedCostEstimates);

        // Unlike reinsertion, the name is made unique among this comparison's subcontractors and
        // the remaining arguments are fixed defaults.
        var subcontractor = new Subcontractor(
            id,
            subcontractorComparisonId, 
            dto.Name.ToUniqueString(names, StringComparison.CurrentCultureIgnoreCase, " ({0})"),
            dto.Notes,
            1,
            subcontractorItems,
            null,
            false,
            false);

        comparison.AddSubcontractor(projectId, subcontractor);

        var newSubcontractorDto = _subcontractorComparisonDtoDomainService.ToDto(projectId, subcontractorComparisonId, subcontractor.Id);

        return new AddSubcontractorResponse
        {
            NewSubcontractor = newSubcontractorDto
        };
    }

    /// <summary>
    /// Builds one item per comparison item for the new subcontractor and can copy the
    /// self-performing subcontractor's cost estimates into them.
    /// </summary>
    private static SubcontractorItem[] GetItemsForNewSubcontractor(Guid projectId, Guid subcontractorId, ISubcontractorComparison comparison, bool copySelfPerformedCostEstimates)
    {
        // Each item starts blank: empty text, factor-like value 1, Unplugged state.
        var items = comparison.Items.Select(i => new SubcontractorItem(
            i.Id,
            comparison.Id,
            i.CostScheduleItemId,
            subcontractorId,
            string.Empty,
            1,
            BaseResourceState.Unplugged,
            null,
            null,
            false)).ToArray();

        if (!copySelfPerformedCostEstimates)
        {
            return items;
        }

        // SingleOrDefault also throws if more than one subcontractor is flagged as
        // self-performing.
        var selfPerformingSubcontractor = comparison.Subcontractors.SingleOrDefault(i => i.IsSelfPerformingSubcontractor) ??
                                          throw new ExpertEstimationException("Could not find Self-Performing Subcontractor for Comparison {0}"
                                              .FormatWith(comparison.Name));

        // Keyed by cost schedule item, so each new item can find its self-performing counterpart;
        // every comparison item is expected to have one.
        var costScheduleItemIdToSubcontractorItem = selfPerformingSubcontractor.Items
            .ToDictionaryWithCapacity(i => i.CostScheduleItemId, i => i);

        foreach (var subcontractorItem in items)
        {
            var selfPerformingSubcontractorItem = costScheduleItemIdToSubcontractorItem[subcontractorItem.CostScheduleItemId];

            var costEstimateLineDtos = selfPerformingSubcontractorItem.CostEstimate.Lines.Select(CostEstimateLineTranslation.ToDto).ToArray();

            // The copied lines start excluded, so they are carried over without being active in
            // the new subcontractor's estimate.
            costEstimateLineDtos.ForEach(i => i.IsExcluded = true);

            // The self-performing item's estimate mode is carried over together with its lines.
            subcontractorItem.ResetCostEstimateLines(projectId,
                selfPerformingSubcontractorItem.CostEstimate.Mode,
                costEstimateLineDtos);
        }

        return items;
    }

    public ReinsertSubcontractors ReinsertSubcontractors
        (Guid projectId, 
        Guid subcontractorComparisonId, 
        IReadOnlyCollection<SubcontractorReinsertModel> dtos)
    {
        var subcontractorComparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

        var ids = new List<Guid>(dtos.Count);

        foreach (var dto in dtos)
        {
            // Unlike comparison reinsertion, no dependency check runs here; each subcontractor is
            // added as soon as it is built.
            var subcontractor = CreateSubcontractorForReinsertion(projectId, dto, subcontractorComparisonId);

            ids.Add(subcontractor.Id);

            subcontractorComparison.AddSubcontractor(projectId, subcontractor);
        }

        var response = new ReinsertSubcontractors
        {
            ReinsertedSubcontractorIds = ids.ToList()
        };

        return response;
    }

    /// <summary>
    /// Rebuilds a subcontractor with its incoming id, name, factor and flags. Item cost estimates
    /// are translated and their facts raised first, then the subcontractor's own estimate.
    /// </summary>
    private static Subcontractor CreateSubcontractorForReinsertion(Guid projectId, SubcontractorReinsertModel dto, Guid subcontractorComparisonId)
    {
        var subcontractorItems = dto.Items.Select(i => CreateSubcontractorItemForReinsertion(projectId, i, subcontractorComparisonId)).ToArray();

        var subcontractorCostEstimate = CostEstimateTranslation.FromReinsertModel(dto.CostEstimate);

        // Lets other parts of the domain react to the restored lines before the subcontractor is
        // added.
        DomainFacts.Raise(new CostEstimateLinesAdded(projectId, subcontractorCostEstimate.Lines.ToArray()));

        var subcontractor = new Subcontractor(
            dto.Id,
            subcontractorComparisonId,
            dto.Name,
            dto.Notes,
            dto.Factor,
            subcontractorItems,
            subcontractorCostEstimate,
            dto.IsAutomaticProportioned, 
            dto.IsExcluded);

        return subcontractor;
    }

    /// <summary>
    /// Rebuilds one item with all stored values, including the override quantities, quoted rate,
    /// rate source and its own cost estimate.
    /// </summary>
    private static SubcontractorItem CreateSubcontractorItemForReinsertion(Guid projectId, SubcontractorItemReinsertModel dto, Guid subcontractorComparisonId)
    {
        var subcontractorCostEstimate = CostEstimateTranslation.FromReinsertModel(dto.CostEstimate);

        DomainFacts.Raise(new CostEstimateLinesAdded(projectId, subcontractorCostEstimate.Lines.ToArray()));

        var subcontractorItem = new SubcontractorItem(
            dto.Id,
            subcontractorComparisonId,
            dto.SubcontractorComparisonItemId,
            dto.CostScheduleItemId,
            dto.SubcontractorId,
            dto.Comments,
            dto.Factor,
            dto.ResourceState,
            dto.OverrideQuantity,
            dto.OverrideEstimatedQuantity,
            dto.QuotedRate,
            dto.IndependentCostEstimatePercent,
            subcontractorCostEstimate,
            dto.RateSourceSubcontractorId,
            dto.UseQuantityOnly);

        return subcontractorItem;
    }
}
