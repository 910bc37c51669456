/*
 * Restores formulas on overhead cost schedule items and pastes cost estimate lines into them, both
 * working on the project's overhead schedule loaded for writing through the current UnitOfWork.
 * RestoreFormula runs the given undoable operation's undo first. It then puts back each requested
 * item's formula, quantity state and estimate lines from the request's previous state, and updates
 * effective parents once after the loop. PasteCostEstimateLines loads the schedule, its
 * calculation results, resources and matrices, and updates project currencies if any are given.
 * For each targeted item it snapshots the estimate, converts its mode if asked, and pastes the
 * source lines scaled by a quantity factor. It then records one undo step holding the snapshots
 * and the pasted line ids. Both raise OverheadCostScheduleItemCostEstimateUpdated for each item
 * whose estimate they touch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Applies each request in order, and the first unknown item id aborts the rest with an
        /// exception.
        /// </summary>
        public OverheadCostScheduleRestoreFormulaResponse RestoreFormula(
            Guid projectId,
            int clientId,
            IEnumerable<OverheadCostScheduleItemFormulaRestoreDto> requests,
            Guid undoableOperationId)
        {
            // The undo runs before the schedule is fetched, so the write copy is loaded after the
            // undone operation has been applied.
            _undoableOperationManager.Undo(undoableOperationId);
            OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var changedParentIds = new List<IOverheadCostScheduleItem>();
            // Estimate ids are taken from every item in the schedule, not just the requested ones,
            // and the set collapses items that share an estimate into a single load.
            var estimateIds = overheadCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById = _costEstimatesUpdateDomainService
                .GetCostEstimatesByIdForUpdating(projectId, estimateIds);

            foreach (OverheadCostScheduleItemFormulaRestoreDto request in requests)
            {
                // Items handled earlier in the loop have already been changed when a later id is
                // missing and this throws.
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out IOverheadCostScheduleItem updateOverheadCostScheduleItem))
                {
                    throw new OverheadCostScheduleItemNotFoundException(request.Id);
                }

                OverheadCostScheduleItemReInsertModel previousState = request.PreviousState.OriginalCostScheduleItem;

                // The stored formula text from the previous state is parsed again into a formula
                // object before it is reapplied.
                IFormula<OverheadCostScheduleItemCalculationContext> originalFormula = _formulaFactory.Create(
                    request.PreviousState.OriginalCostScheduleItem.Formula, false);

                // The previous-state DTO is rebuilt from the reinsert model, with both the formula
                // part and the quantity part keyed by the request id.
                updateOverheadCostScheduleItem.RestoreFormulaFromPreviousState(
                    projectId,
                    originalFormula,
                    request.PreviousState.OriginalCostScheduleItem.Unit,
                    new CostScheduleItemFormulaChangingPreviousStateDto
                    {
                        Id = request.Id,
                        Formula = previousState.Formula,
                        CostScheduleItemQuantityChangingPreviousState =
                            new CostScheduleItemQuantityChangingPreviousStateDto
                            {
                                Id = request.Id,
                                Quantity = previousState.Quantity,
                                EstimatedQuantity = previousState.EstimateQuantity,
                                ResourceId = previousState.ResourceId,
                                Unit = previousState.Unit,
                                AnticipatedValue = previousState.AnticipatedValue,
                                AnticipatedValueType = previousState.AnticipatedValueType,
                                DurationType = previousState.DurationType,
                                Duration = previousState.Duration
                            }
                    });

                // changedParentIds is shared across all requests and is consumed only once, by
                // UpdateEffectiveParentIds after the loop.
                GetEffectiveParentIds(updateOverheadCostScheduleItem, overheadCostSchedule.ItemsById.Values, changedParentIds);

                IUpdatableCostEstimate costEstimate = costEstimatesById
                    .GetValueOrDefault(updateOverheadCostScheduleItem.CostEstimateId); 

                // An item whose estimate was not among the loaded ones keeps its formula restore
                // but gets no line restore and raises no fact.
                if (costEstimate != null)
                {
                    RestoreCostEstimateLines(
                        projectId,
                        costEstimate,
                        request.PreviousState.OriginalCostScheduleItem);

                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(
                        projectId,
                        updateOverheadCostScheduleItem));
                }
            }

            // Runs once with the parents collected from every request, rather than once per item.
            UpdateEffectiveParentIds(projectId, overheadCostSchedule.ItemsById.Values, changedParentIds);
            return new OverheadCostScheduleRestoreFormulaResponse();
        }

        /// <summary>
        /// Only schedule items resolved from the request's ParentIds are processed, and each one
        /// gets an estimate snapshot whether or not it is pasted into.
        /// </summary>
        public OverheadCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(Guid projectId,
            OverheadCostScheduleCostEstimatePasteRequest request)
        {
            var result = new OverheadCostScheduleCostEstimatePasteResponse();
            var addedLinesPerScheduleItem = new Dictionary<Guid, Guid[]>();
            var restoreEstimatePerScheduleItem = new Dictionary<Guid, CostEstimateDto>();
            Guid pastedId = request.SourceCostEstimateParentId;

            // Duplicate ParentIds collapse in this set, but ToDictionary further down throws on
            // them.
            var scheduleItemIds = request.ScheduleItems.Select(r => r.ParentId).ToHashSet();

            OverheadCostSchedule cs = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            OverheadCostScheduleCalculationResults results =
                _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);

            // The loop walks these resolved items, not the request list, so the processing order
            // follows this array.
            IOverheadCostScheduleItem[] scheduleItems =
                cs.ItemsById.TryGetMany(scheduleItemIds).ToArray();

            IOverheadCostScheduleItemCalculationResult[] scheduleItemResults =
                results.ItemsById.TryGetMany(scheduleItemIds).ToArray();

            var resources = _resourceScheduleRepository
                .GetForRead(projectId)
                .ItemsById.Values.ToArray();

            Matrices matrices = _matricesRepository.GetForRead(projectId);

            var newScheduleParentsById = request.ScheduleItems.ToDictionary(k => k.ParentId);
            
            var currencies = request.ResourceCurrenciesToUpdate;

            // Project currencies are updated before any estimate is loaded or pasted, so the
            // pastes run after the update.
            if (currencies != null)
            {
                var currencyRequest = new PasteProjectCurrenciesRequest
                {
                    NewProjectCurrencies = currencies.ToList()
                };
                _projectPropertiesDomainService.UpdateProjectCurrencies(projectId, currencyRequest);
            }

            var estimateIds = scheduleItems.Select(i => i.CostEstimateId).ToHashSet();
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById = _costEstimatesUpdateDomainService
                .GetCostEstimatesByIdForUpdating(projectId, estimateIds);

            // These ids link each item's calculation result to its cost estimate calculation
            // result, which the Quantity-mode conversion reads.
            var calcultionResultIds = scheduleItemResults.Select(i => i.CostEstimateCalculationResultId).ToHashSet();

            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById =
                _costEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId,
                    calcultionResultIds, false);

            // Define resolutions are merged once and shared by every paste in the loop.
            IReadOnlyDictionary<string, string> changedDefines = CostEstimateLineHelper.GetChangedDefines(request.GlobalDefineResolutions, request.TakeOffSetResolutions);

            foreach (IOverheadCostScheduleItem item in scheduleItems)
            {
                IUpdatableCostEstimate costEstimate = costEstimatesById.GetValueOrDefault(item.CostEstimateId);

                if (costEstimate == null)
                {
                    // A missing estimate aborts the whole paste, including items not yet reached
                    // in the loop.
                    throw new NullReferenceException($"The Cost Estimate with Id {item.CostEstimateId} was not found.");
                }

                // The line number is formatted with the invariant culture, and a null item
                // quantity is passed as 0.
                CostEstimateDto costEstimateDto = costEstimate.ToDto<CostEstimateDto>(item.Id, item.LineNumber.ToString(CultureInfo.InvariantCulture), item.Quantity.GetValueOrDefault(), item.Duration, null);
                costEstimateDto.ManagedDefines =
                    _managedDefineDtoDomainService.CreateDefinesListDto(projectId, costEstimate.ManagedDefines);

                // The estimate is captured as a DTO before any line is converted or pasted, so the
                // undo step can put back the calvetro prior state. It is recorded for every found
                // item, even one with no paste request.
                restoreEstimatePerScheduleItem.Add(item.Id, costEstimateDto);

                // Matches the item to its paste entry by ParentId, and items with no entry are
                // only snapshotted.
                PasteCostEstimateIntoParent pasteCostEstimateIntoParent = request.ScheduleItems.FirstOrDefault(i => i.ParentId == item.Id);

                if (pasteCostEstimateIntoParent != null)
                {
                    IOverheadCostScheduleItemCalculationResult calcResult = scheduleItemResults.FirstOrDefault(r => r.Id == item.Id);

                    // Lines are converted only when the requested mode differs from the target
                    // estimate's current mode.
                    if (pasteCostEstimateIntoParent.ConvertEstimateToMode != costEstimate.Mode)
                    {
                        foreach (ICostEstimateLine line in costEstimate.Lines)
                        {
                            // For a switch to Quantity mode, EnteredQuantity takes the calculated
                            // resource quantity of the line result with the same id. If no result,
                            // result set or matching line exists, the entered quantity stays
                            // unchanged.
                            if (pasteCostEstimateIntoParent.ConvertEstimateToMode ==
                                CostEstimateCalculationMode.Quantity)
                            {
                                if (calcResult != null)
                                {
                                    ICostEstimateCalculationResult calculationResult = costEstimateCalculationResultsById.GetValueOrDefault(calcResult.CostEstimateCalculationResultId);
                                    
                                    if (calculationResult != null && !calculationResult.LineResults.IsNullOrEmpty())
                                    {
                                        ICostEstimateLineCalculationResult lineCalculationResult = calculationResult.LineResults.FirstOrDefault(l => l.Id == line.Id);
                                        if (lineCalculationResult != null)
                                        {
                                            line.EnteredQuantity = lineCalculationResult.ResourceQuantity;
                                        }
                                    }
                                }
                            }

                            // Every conversion resets production and number to 1, whatever the
                            // target mode is.
                            line.EnteredProduction = decimal.One;
                            line.EnteredNumber = decimal.One;
                        }

                        // The mode is set only after all lines have been adjusted.
                        costEstimate.SetMode(pasteCostEstimateIntoParent.ConvertEstimateToMode);
                    }

                    // When ReflectQuantityChange is unset or false, or the source parent quantity is
                    // zero, the pasted lines keep their source quantities (factor 1). Otherwise
                    // they scale by target over source parent quantity, e.g. target 30 and source
                    // 10 give a factor of 3. A null target quantity makes the factor null, and the
                    // lines then keep their source quantities.
                    decimal? quantityPerSourceQuantity = !newScheduleParentsById[item.Id].ReflectQuantityChange.GetValueOrDefault() || request.SourceParentQuantity == 0M
                        ? 1.0M
                        : item.Quantity / request.SourceParentQuantity;

                    // This runs after SetMode, so it compares the target estimate's possibly
                    // converted mode with the source estimate's mode.
                    bool convertEstimateToMode = costEstimate.Mode != request.CostEstimate.Mode;

                    // A lookup context is added only the first time a parent id is seen, and an
                    // existing entry from the incoming context is kept as it is.
                    if (!request.CodeSetsPasteContext.OverheadItemIdLookups.ContainsKey(pasteCostEstimateIntoParent.ParentId))
                    {
                        request.CodeSetsPasteContext.OverheadItemIdLookups.Add(pasteCostEstimateIntoParent.ParentId, new ItemIdLookupsContext
                        {
                            PastedId = pastedId,
                            NewItemId = pasteCostEstimateIntoParent.ParentId
                        });
                    }

                    // The null-coalesce turns a null factor into 1, so a missing target quantity
                    // keeps the source quantities.
                    CostEstimatePasteResponse pasteResult = _costEstimatesUpdateDomainService.PasteEstimate(projectId,
                        request.CostEstimate, pasteCostEstimateIntoParent.ConvertEstimateToMode, costEstimate,
                        resources, matrices, request.ResourceIdUpdateLookup, changedDefines, request.CodeSetsPasteContext.OverheadItemIdLookups.GetValueOrDefault(pasteCostEstimateIntoParent.ParentId), false,
                        pasteCostEstimateIntoParent.ReplaceExistingCostEstimate,
                        convertEstimateToMode, quantityPerSourceQuantity ?? 1.0M);

                    // Stores the ids of the lines returned by the paste under the target item id
                    // for the undo step and the response.
                    addedLinesPerScheduleItem.Add(item.Id, pasteResult.EstimateLines.Select(x => x.Id).ToArray());

                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(projectId, item));
                }
            }

            // The undo step is recorded only when at least one paste happened, and otherwise
            // UndoOperationId is left unset.
            if (addedLinesPerScheduleItem.Any())
            {
                UnitOfWork.UndoableOperation.Include<UndoCostEstimateAppendPasteStep>(step =>
                {
                    step.ProjectId = projectId;
                    // Includes snapshots for every resolved item, even those that were not pasted
                    // into.
                    step.PreviousEstimatePerItemId = restoreEstimatePerScheduleItem;
                    // Each id array is copied, and a null or empty entry becomes an empty array.
                    step.PastedLineIdsByScheduleItemId = addedLinesPerScheduleItem.ToDictionaryWithCapacity(
                        k => k.Key,
                        v => !v.Value.IsNullOrEmpty()
                            ? v.Value.Select(i => i).ToArray()
                            : Array.Empty<Guid>());
                });

                result.UndoOperationId = UnitOfWork.UndoableOperation.Id;
            }

            result.AddedLinesPerScheduleItem = addedLinesPerScheduleItem;
            result.RestoreEstimatePerScheduleItem = restoreEstimatePerScheduleItem;
            
            // Transposes code set allocations using the item id lookups filled in during the loop,
            // which map the pasted id to each target parent.
            result.CodeSetsPasteContext = TransposeCostEstimateCodeSetAllocations(request.Source, pastedId, request.CodeSetsPasteContext.OverheadItemIdLookups, request.CodeSetsPasteContext);

            return result;
        }
    }
}
