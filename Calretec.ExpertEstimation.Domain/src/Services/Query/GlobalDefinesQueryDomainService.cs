/*
 * Works out, for a project, its global defines in several forms: as a DTO, as a version number, as
 * reference flags per define, and as calculation variables. The main path is
 * GetReferencingScheduleItemsWithChangedQuantity. It overlays the caller's edited defines on the
 * stored ones and adds the take-off defines to form one variable set. It then scans the direct and
 * overhead calculation results for those that reference an edited global define by name. For each
 * match it re-evaluates the linked schedule item's formula against that set and reports the items
 * whose quantity would change. Every repository access here is a GetForRead call.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query;

public class GlobalDefinesQueryDomainService : DomainService, IGlobalDefinesQueryDomainService
{
    readonly IGlobalDefineListRepository _globalDefineListRepository;
    readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
    readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
    readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    readonly IProjectAttachmentRepository _projectAttachmentRepository;
    readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _formulaFactory;
    readonly ICostScheduleLineFormulaExecutor _costScheduleLineFormulaExecutor;
    readonly IGlobalDefinesDtoDomainService _globalDefinesDtoDomainService;
    readonly ITakeOffSetRepository _takeOffSetRepository;
    readonly IDirectCostEstimateAggregateRepository _directCostEstimateRepository;
    readonly IOverheadCostEstimateAggregateRepository _overheadCostEstimateRepository;
    readonly IUnitOfWork _unitOfWork;

    public GlobalDefinesQueryDomainService(
        IGlobalDefineListRepository globalDefineListRepository,
        IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
        IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
        IDirectCostScheduleRepository directCostScheduleRepository,
        IOverheadCostScheduleRepository overheadCostScheduleRepository,
        IProjectAttachmentRepository projectAttachmentRepository,
        IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactory,
        ICostScheduleLineFormulaExecutor costScheduleLineFormulaExecutor,
        IGlobalDefinesDtoDomainService globalDefinesDtoDomainService,
        ITakeOffSetRepository takeOffSetRepository,
        IDirectCostEstimateAggregateRepository directCostEstimateRepository,
        IOverheadCostEstimateAggregateRepository overheadCostEstimateRepository,
        IUnitOfWork unitOfWork)
    {
        _globalDefineListRepository = globalDefineListRepository;
        _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
        _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        _directCostScheduleRepository = directCostScheduleRepository;
        _overheadCostScheduleRepository = overheadCostScheduleRepository;
        _projectAttachmentRepository = projectAttachmentRepository;
        _formulaFactory = formulaFactory;
        _costScheduleLineFormulaExecutor = costScheduleLineFormulaExecutor;
        _globalDefinesDtoDomainService = globalDefinesDtoDomainService;
        _takeOffSetRepository = takeOffSetRepository;
        _directCostEstimateRepository = directCostEstimateRepository;
        _overheadCostEstimateRepository = overheadCostEstimateRepository;
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// Loads the stored define list and hands it, with the project id, to the DTO service, which
    /// builds the returned shape.
    /// </summary>
    public GlobalDefineListDto GetGlobalDefines(Guid projectId)
    {
        var globalDefineList = _globalDefineListRepository.GetForRead(projectId);
        return _globalDefinesDtoDomainService.CreateDefinesListDto(projectId, globalDefineList);
    }

    public IEnumerable<ReferencingScheduleItemToUpdateDto> GetReferencingScheduleItemsWithChangedQuantity(
        Guid projectId,
        GlobalDefineListDto data)
    {
        // allDefines are the stored defines. modifiedDefines are the caller's unsaved edits, and
        // both are needed so that unedited stored values still take part in formula evaluation.
        var allDefines = _globalDefineListRepository.GetForRead(projectId).Items.ToArray();
        var modifiedDefines = data.GlobalDefines.ToArray();
        // The merged variable set is built once, so every direct and overhead item is evaluated
        // against the same values.
        var globals = GetGlobals(projectId, allDefines, modifiedDefines);

        var referencingItems = new List<ReferencingScheduleItemToUpdateDto>();

        // Direct items are added before overhead items, which fixes their order in the result.
        referencingItems.AddRange(GetReferencingDirectItems(projectId, modifiedDefines, globals));
        referencingItems.AddRange(GetReferencingOverheadItems(projectId, modifiedDefines, globals));

        return referencingItems;
    }

    /// <summary>
    /// The version comes from the stored list alone and ignores any pending edits.
    /// </summary>
    public int GetCurrentVersion(Guid projectId)
    {
        return _globalDefineListRepository.GetForRead(projectId).Version;
    }

    public GlobalDefineReferenceCheckDto DefineReferenceStates(Guid projectId)
    {
        var globalDefines = _globalDefineListRepository.GetForRead(projectId);
        // Keys by define id. ToDictionary throws if two stored defines share an id.
        var definesDictionary = globalDefines.Items.ToDictionary(k => k.Id, v => v.Name);
        // The check receives only the define names, so "referenced" is decided by name and not by
        // id.
        var referenceCheck = new AreBeingReferencedCheck(projectId, definesDictionary.Values.ToArray());
        DomainChecks.Check(referenceCheck);

        // Each id maps to true when its name appears in the check's referenced names. Two defines
        // sharing a name therefore get the same flag.
        var dto = new GlobalDefineReferenceCheckDto
        {
            IsDefineReferencedById = definesDictionary.ToDictionary(
                k => k.Key,
                v => referenceCheck.DefineNamesBeingReferenced.Contains(v.Value))
        };

        return dto;
    }

    /// <summary>
    /// Only the stored global defines are copied, without take-off defines or pending edits, unlike
    /// the set that GetGlobals builds.
    /// </summary>
    public GlobalVariables GetGlobalVariables(Guid projectId)
    {
        var globalDefineList = _globalDefineListRepository.GetForRead(projectId);
        var globalVariables = new GlobalVariables();
        foreach (var globalDefine in globalDefineList.Items)
        {
            globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
        }
        return globalVariables;
    }

    /// <summary>
    /// Returns null unless the schedule item, its cost estimate and its formula all resolve and the
    /// recomputed quantity differs from the current one. Callers drop those nulls.
    /// </summary>
    ReferencingScheduleItemToUpdateDto BuildReferencingItem<TCostScheduleItemType>(
        TCostScheduleItemType[] scheduleItems,
        ICostEstimate[] costEstimates,
        ICostScheduleItemCalculationResult calculationResult,
        Variables globals,
        string scheduleName)
        where TCostScheduleItemType : ICostScheduleItem
    {
        // SingleOrDefault throws if more than one item shares the result's id, and yields null if
        // none does.
        var scheduleItem = scheduleItems.SingleOrDefault(candidate => candidate.Id == calculationResult.Id);
        var costEstimate = costEstimates.SingleOrDefault(candidate => candidate.Id == scheduleItem?.CostEstimateId);
        // scheduleItem may be null here, so null-conditional access passes a null formula to the
        // factory. The null checks below then reject the item.
        var formula = _formulaFactory.Create(scheduleItem?.Formula);
        // A formula that evaluates to null becomes 0. Example: stored Quantity 5, formula result
        // null, newQuantity 0, and the item is reported with NewQuantity 0. A stored null Quantity
        // also differs from 0, so that item is reported too.
        var newQuantity = CalculateQuantity(formula?.Text, globals) ?? default;

        return scheduleItem is not null
               && costEstimate is not null
               && formula is not null
               && scheduleItem.Quantity != newQuantity
            ? BuildUpdatingReferenceDto(scheduleItem, newQuantity, scheduleName, IsEligibleForProrata(scheduleItem, costEstimate))
            : null;
    }

    /// <summary>
    /// OriginalQuantity is the item's current stored quantity, and NewQuantity is the value
    /// recomputed with the edited defines, so the caller can show both.
    /// </summary>
    ReferencingScheduleItemToUpdateDto BuildUpdatingReferenceDto(
        ICostScheduleItem scheduleItem,
        decimal updatedQuantity,
        string scheduleName,
        bool isEligibleForProrata)
    {
        var updatingReference = new ReferencingScheduleItemToUpdateDto
        {
            Id = scheduleItem.Id,
            LineNumber = scheduleItem.LineNumber,
            NewQuantity = updatedQuantity,
            OriginalQuantity = scheduleItem.Quantity,
            ScheduleName = scheduleName,
            IsEligibleForProrata = isEligibleForProrata
        };

        return updatingReference;
    }

    /// <summary>
    /// Builds a fresh calculation context for the formula text and the merged variables. It runs
    /// the line executor with an empty result object and returns the executor's nullable value
    /// unchanged.
    /// </summary>
    decimal? CalculateQuantity(string formula, Variables globalVariables)
    {
        var calculationContext = new Calculations.Contexts.CostScheduleCalculationContext(
            formula, globalVariables, _costScheduleLineFormulaExecutor);
        var calculatedResult = calculationContext.LineFormulaExecutor.Execute(
            calculationContext, new Calculations.Contexts.CostScheduleLineCalculationResult());
        return calculatedResult;
    }

    /// <summary>
    /// Matches only references whose scope is GlobalDefine. A take-off reference with the same name
    /// as an edited define is not counted. Names are compared with ==, so the match is
    /// case-sensitive. An empty edit list matches nothing.
    /// </summary>
    static bool CalculationResultReferencesDefine(
        ICostScheduleItemCalculationResult calculationResult,
        GlobalDefineDto[] modifiedDefines)
    {
        return calculationResult.ReferencedDefines.Values.Any(referencedDefine =>
            referencedDefine.Scope == DefinedValueType.GlobalDefine
            && modifiedDefines.Any(modifiedDefine => modifiedDefine.Name == referencedDefine.Name));
    }

    /// <summary>
    /// All three conditions must hold: the estimate represents a total, at least one of its lines
    /// is prorata-eligible, and the current quantity is non-zero. A null quantity counts as 0.
    /// Example: a Total estimate with one eligible line and Quantity null gives false.
    /// </summary>
    static bool IsEligibleForProrata(ICostScheduleItem scheduleItem, ICostEstimate costEstimate)
    {
        return costEstimate.EstimateRepresents == EstimateRepresents.Total
               && costEstimate.Lines.Any(line => line.IsEligibleForProrata)
               && scheduleItem.Quantity.GetValueOrDefault() != 0;
    }

    IEnumerable<ReferencingScheduleItemToUpdateDto> GetReferencingDirectItems(
        Guid projectId,
        GlobalDefineDto[] modifiedDefines,
        Variables globals)
    {
        // The values are not materialized here. They are copied to an array for each matching
        // result inside the aggregate below.
        var scheduleItems = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
        var costEstimates = _directCostEstimateRepository.GetForRead(projectId).ItemsById
           .Values.Cast<ICostEstimate>().ToArray();

        // Filters the results to those referencing an edited define. It then folds them into one
        // list, skipping results for which no DTO was built.
        var referencingItems = _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values
           .Where(calculationResult => CalculationResultReferencesDefine(calculationResult, modifiedDefines))
           .Aggregate(new List<ReferencingScheduleItemToUpdateDto>(), (referencingItems, calculationResult) =>
                      {
                          // The "Direct" label is copied into each DTO's ScheduleName to tell it
                          // apart from overhead items.
                          var itemReference = BuildReferencingItem(
                              scheduleItems.ToArray(), costEstimates, calculationResult, globals, "Direct");

                          if (itemReference is not null)
                          {
                              referencingItems.Add(itemReference);
                          }

                          return referencingItems;
                      });

        return referencingItems;
    }

    IEnumerable<ReferencingScheduleItemToUpdateDto> GetReferencingOverheadItems(
        Guid projectId,
        GlobalDefineDto[] modifiedDefines,
        Variables globals)
    {
        // Unlike the direct path, the overhead items are materialized once before the scan.
        var scheduleItems = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values.ToArray();
        var costEstimates = _overheadCostEstimateRepository.GetForRead(projectId).ItemsById
           .Values.Cast<ICostEstimate>().ToArray();

        // Same filter-and-fold as the direct path, but over overhead calculation results, with
        // overhead items and estimates.
        var referencingItems = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values
           .Where(calculationResult => CalculationResultReferencesDefine(calculationResult, modifiedDefines))
           .Aggregate(new List<ReferencingScheduleItemToUpdateDto>(), (referencingItems, calculationResult) =>
                      {
                          var itemReference = BuildReferencingItem(
                              scheduleItems, costEstimates, calculationResult, globals, "Overhead");

                          if (itemReference is not null)
                          {
                              referencingItems.Add(itemReference);
                          }

                          return referencingItems;
                      });

        return referencingItems;
    }

    /// <summary>
    /// Stored defines drive the result. An edit only takes effect if its name matches a stored
    /// define, and the first edit with that name wins. Example: stored A=2 and B=3 with edits A=5
    /// and C=7 gives A=5 and B=3, and C is dropped.
    /// </summary>
    Variables GetGlobals(Guid projectId, GlobalDefine[] allDefines, GlobalDefineDto[] modifiedDefines)
    {
        var globalDefines = new GlobalVariables();
        allDefines.ForEach(define =>
        {
            var modifiedDefine = modifiedDefines.FirstOrDefault(modified => modified.Name == define.Name);
            if (modifiedDefine is not null)
            {
                // The edited define supplies value, description and reference together, so none of
                // the stored fields survive for that name.
                globalDefines.SetValue(
                    modifiedDefine.Name, modifiedDefine.Value, modifiedDefine.Description, modifiedDefine.Reference);
            }
            else
            {
                globalDefines.SetValue(define.Name, define.Value, define.Description, define.Reference);
            }
        });

        // Pairs the merged globals with the take-off defines, so formulas can resolve names from
        // both scopes.
        return new Variables(globalDefines, GetTakeOffDefines(projectId));
    }

    /// <summary>
    /// Flattens the define lists of every take-off set in the project into one variable set.
    /// Take-off defines carry no reference, so only name, value and description are set.
    /// </summary>
    GlobalVariables GetTakeOffDefines(Guid projectId)
    {
        var takeOffDefines = _takeOffSetRepository.GetForRead(projectId).Items
           .SelectMany(tos => tos.TakeOffDefineList.Items);

        var globalVariables = new GlobalVariables();
        foreach (var takeOffDefine in takeOffDefines)
        {
            globalVariables.SetValue(takeOffDefine.Name, takeOffDefine.Value, takeOffDefine.Description);
        }

        return globalVariables;
    }
}
