/*
 * Builds the code-allocation report for a project's direct cost schedule, with one report line per
 * schedule item. It first loads the schedule items, their calculation results and the project's
 * code sets. It then loads resources, spread results and cost estimate calculation results. A
 * failed load throws an ExpertEstimationException. The one exception is a requested code set that
 * cannot be resolved, which returns a report with no lines. Lines are assembled by the base
 * class's ToDto. SummariseAllocations overrides the base hook that totals a code's percentages per
 * allocation type for one schedule item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations;

public sealed class DirectCostScheduleCodeAllocationsReportFactoryService : CostScheduleCodeAllocationsReportFactoryServiceBase,
    IDirectCostScheduleCodeAllocationsReportFactoryService
{
    private readonly IDirectCostScheduleRepository _costScheduleRepository;
    private readonly IDirectCostEstimateCodeAllocationsReportFactoryService _costEstimateCodeAllocationsFactory;
    private readonly IDirectCostScheduleCalculationResultsRepository _calculationResultsRepository;
    private readonly IDirectCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregate;
    private readonly ISpreadResultsRepository _spreadResultsRepository;

    public DirectCostScheduleCodeAllocationsReportFactoryService(
        IProjectMessagesQueryDomainService projectMessageQueryService,
        ICodeSetRepository codeSetRepository,
        IDirectCostScheduleRepository costScheduleRepository,
        IDirectCostEstimateCodeAllocationsReportFactoryService costEstimateCodeAllocationsFactory,
        IDirectCostScheduleCalculationResultsRepository calculationResultsRepository,
        IResourceScheduleRepository resourceRepository,
        ISpreadResultsRepository spreadResultsRepository,
        IDirectCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregate)
        : base(projectMessageQueryService, codeSetRepository, resourceRepository)
    {
        _costScheduleRepository = costScheduleRepository;
        _costEstimateCodeAllocationsFactory = costEstimateCodeAllocationsFactory;
        _calculationResultsRepository = calculationResultsRepository;
        _spreadResultsRepository = spreadResultsRepository;
        _costEstimateCalculationResultsAggregate = costEstimateCalculationResultsAggregate;
    }
        
    /// <summary>
    /// The code set is resolved before resources, spread results and cost estimate results are
    /// loaded. An unresolvable code set therefore returns early without touching those
    /// repositories. That early report echoes the requested codeSetId, which may be null, rather
    /// than a resolved id.
    /// </summary>
    public override CostScheduleCodeAllocationsReportDto Execute(Guid projectId, Guid? codeSetId, bool showCostEstimateLines, FormattingDto formattingSettings)
    {
        if (!TryGetScheduleItems(projectId, out var scheduleItems))
        {
            throw new ExpertEstimationException($"Cannot load Schedule Items for project ({projectId})");
        }
            
        if (!TryGetCalculationResults(projectId, out var calculationResults))
        {
            throw new ExpertEstimationException($"Cannot load Cost Schedule Calculation Results for project ({projectId})");
        }

        if (!TryGetCodeSets(projectId, out var codeSets))
        {
            throw new ExpertEstimationException($"Cannot load Code Sets for project ({projectId})");
        }

        var codeSetDtos = GetCodeSetsDto(codeSets);
        if (!TryGetCodeSet(codeSets, codeSetId, out var codeSet))
        {
            return new CostScheduleCodeAllocationsReportDto(
                projectMessages: GetProjectMessages(projectId),
                tenderNumber: null,
                codeSetId: codeSetId,
                lines: Enumerable.Empty<CostScheduleCodeAllocationsReportLineDto>(),
                codeSets: codeSetDtos);
        }

        if (!TryGetResources(projectId, out var resources))
        {
            throw new ExpertEstimationException($"Cannot load Resources for project ({projectId})");
        }

        if (!TryGetSpreadResults(projectId, out var spreadResults))
        {
           throw new ExpertEstimationException($"Cannot load Spread Results for project ({projectId})");
        }

        if (!TryGetCostEstimateCalculationResult(projectId, out var costEstimateCalculationResults))
        {
            throw new ExpertEstimationException($"Cannot load Cost Estimate Calculation Results for project ({projectId})");
        }
            
        // Built once and shared by every line, so that code paths can be looked up by id without
        // rescanning the code set per item.
        var codesById = codeSet.Items.ToDictionaryWithCapacity(code => code.Id);

        // Guid.Empty marks an item with no parent, so it is excluded. The set holds every id that
        // some item names as its effective parent, and ToDto can test membership in constant time.
        var parentCostScheduleIds = scheduleItems
            .Where(item => item.EffectiveParentId != Guid.Empty)
            .Select(item => item.EffectiveParentId)
            .ToHashSet();

        // Produces exactly one line per schedule item, in the order of the array taken from the
        // repository's dictionary values.
        var lines = scheduleItems
            .Aggregate(new List<CostScheduleCodeAllocationsReportLineDto>(),
                (collection, scheduleItem) =>
                {
                    // A missing entry gives null rather than throwing, so an item without
                    // calculation, resource or spread data still gets a line.
                    var calculationResult = calculationResults.GetValueOrDefault(scheduleItem.Id);
                    var resource = scheduleItem.ResourceId is not null
                        ? resources.GetValueOrDefault(scheduleItem.ResourceId.Value)
                        : null;
                    var spreadResult = spreadResults.GetValueOrDefault(scheduleItem.Id);
                    // The TryGetValue result is ignored on purpose. If the item's cost estimate
                    // has no result, costEstimateCalculationResult is left null and passed on as
                    // is.
                    costEstimateCalculationResults.TryGetValue(scheduleItem.CostEstimateId, out var costEstimateCalculationResult);

                    // Sub-lines are requested only when the caller asked for them and the item is
                    // linked to a cost estimate (a non-empty CostEstimateId). In every other case
                    // the line carries an empty array.
                    var costEstimateLines = scheduleItem.CostEstimateId != Guid.Empty && showCostEstimateLines
                        ? _costEstimateCodeAllocationsFactory.Execute(projectId, codeSet, scheduleItem.Id, scheduleItem.CostEstimateId,
                            costEstimateCalculationResult, formattingSettings)
                        : Array.Empty<CostEstimateCodeAllocationsReportLineDto>();

                    var lineDto = ToDto(scheduleItem, costEstimateLines, calculationResult,
                        resource?.Name, codeSet, parentCostScheduleIds, formattingSettings, codesById);

                    // Set after ToDto because the sell total comes from the spread results, not
                    // from the schedule item. It stays null when the item has no spread result.
                    lineDto.SellTotal = spreadResult?.SellTotal;

                    collection.Add(lineDto);
                    return collection;
                });

        // Unlike the early return, this report carries the id of the code set actually used.
        return new CostScheduleCodeAllocationsReportDto(
            projectMessages: GetProjectMessages(projectId),
            tenderNumber: null,
            codeSetId: codeSet.Id,
            lines: lines,
            codeSets: codeSetDtos);
    }

    /// <summary>
    /// Walks every code in the set and keeps only its direct allocations for this schedule item.
    /// Codes with none add nothing, and every other code adds one DTO named by its
    /// backslash-separated path. Inside the inner lambda, codeAllocations names the DTO being
    /// built, not the filtered array.
    /// </summary>
    protected override List<CostScheduleAllocationsByTypeDto> SummariseAllocations(Guid scheduleItemId, ICodeSet codeSet, IDictionary<Guid, ICode> codesById) =>
        codeSet.Items.Aggregate(new List<CostScheduleAllocationsByTypeDto>(),
            (allocations, code) =>
            {
                var codeAllocations = code
                    .DirectScheduleItemAllocations
                    .Where(allocation => allocation.ScheduleItemId == scheduleItemId)
                    .ToArray();

                if (codeAllocations.None())
                {
                    return allocations;
                }


                var codeName = code.GetCodeNameWithPath(codesById, '\\');
                var allocationsDto = codeAllocations
                    .Aggregate(new CostScheduleAllocationsByTypeDto(codeName),
                        (codeAllocations, allocation) =>
                        {
                            // The first allocation of a type reads the default of zero. For
                            // example, allocations of the same type at 30 and 20 become 0+30, then
                            // 30+20 = 50 in one entry.
                            var currentPercentage = codeAllocations.Allocations.GetValueOrDefault(allocation.AllocationType);
                            codeAllocations.Allocations[allocation.AllocationType] = currentPercentage + allocation.AllocatedPercentage;
                            return codeAllocations;
                        });

                allocations.Add(allocationsDto);
                return allocations;
            });

    /// <summary>
    /// Both the aggregate and its ItemsById can be null. Either case yields false, which Execute
    /// turns into an exception.
    /// </summary>
    private bool TryGetCalculationResults(Guid projectId, out IDictionary<Guid, IDirectCostScheduleItemCalculationResult> calculationResults)
    {
        calculationResults = _calculationResultsRepository.GetForRead(projectId, false)?.ItemsById;
        return calculationResults is not null;
    }

    private bool TryGetScheduleItems(Guid projectId, out IReadOnlyCollection<ICostScheduleItem> scheduleItems)
    {
        // Copies the item values into an array, so the aggregation walks a fixed snapshot.
        scheduleItems = _costScheduleRepository.GetForRead(projectId, false)?.ItemsById.Values.ToArray();
        return scheduleItems is not null;
    }
        
    private bool TryGetSpreadResults(Guid projectId, out IDictionary<Guid, IDirectCostScheduleItemSpreadResult> spreadResults)
    {
        // The dictionary sits two levels down. A null aggregate or a null ProjectSpreadResult both
        // give false.
        spreadResults = _spreadResultsRepository.GetForRead(projectId, false)?.ProjectSpreadResult?.DirectCostScheduleItemSpreadResultsById;
        return spreadResults is not null;
    }
        
    private bool TryGetCostEstimateCalculationResult(Guid projectId, out IDictionary<Guid, ICostEstimateCalculationResult> calculationResults)
    {
        calculationResults = _costEstimateCalculationResultsAggregate.GetForRead(projectId, false)?.ItemsById;
        return calculationResults is not null;
    }
}
