/*
 * Pastes a source cost estimate into the cost estimates of several direct cost schedule items as
 * one undoable operation. PasteCostEstimateLines loads the target schedule, calculation results,
 * resources and matrices, and applies any requested currency changes. For each target item it
 * snapshots the estimate, converts its calculation mode if asked, and hands the line merge to the
 * cost estimate update service along with a quantity ratio. The snapshots and the ids of the
 * pasted lines feed an undo step and the response. The code-set id mappings registered during the
 * loop are then used to transpose code-set allocations onto the targets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Returns, per target schedule item, the ids of the estimate lines the paste produced and
        /// a DTO of the estimate as it was before the paste. It also returns the undo operation id
        /// when anything was pasted, and the transposed code-set context.
        /// </summary>
        public DirectCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(
            Guid projectId,
            DirectCostScheduleCostEstimatePasteRequest request)
        {
            var response = new DirectCostScheduleCostEstimatePasteResponse();
            // Filled only for items that received a paste; whether it is empty decides whether an
            // undo step is recorded.
            var addedLinesPerScheduleItem = new Dictionary<Guid, Guid[]>();
            // Pre-paste snapshots keyed by schedule item id; these become the restore data of the
            // undo step.
            var restoreEstimatePerScheduleItem = new Dictionary<Guid, CostEstimateDto>();
            // Id of the item the source estimate was copied from; it is mapped to each target item
            // id in the code-set lookups.
            var pastedCostEstimateParentId = request.SourceCostEstimateParentId;

            //These are the cost schedule items to paste into
            var scheduleItemIdsToAppendTo = request.ScheduleItems.Select(r => r.ParentId).ToHashSet();

            #region Get the data that we need

            // Loaded for write because the estimates of its items are changed within this unit of
            // work.
            var targetCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            //Lazily get this - we only run this function as needed
            var costScheduleItemCalculationResultsById = new Lazy<IDictionary<Guid, IDirectCostScheduleItemCalculationResult>>(
                () => _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById
            );

            //Resources for pasted estimate
            var resources = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values.ToArray();

            var matrices = _matricesRepository.GetForRead(projectId);

            //Cost schedule items
            var costScheduleItems = targetCostSchedule.ItemsById.TryGetMany(scheduleItemIdsToAppendTo).ToArray();

            //Cost Estimates to paste into
            var estimateActionsLookup = request.ScheduleItems.ToDictionaryWithCapacity(k => k.ParentId);

            // Currency changes are applied before any estimate is loaded or pasted.
            if (request.ResourceCurrenciesToUpdate != null)
            {
                _projectPropertiesDomainService.UpdateProjectCurrencies(projectId,
                    new PasteProjectCurrenciesRequest
                    {
                        NewProjectCurrencies = request.ResourceCurrenciesToUpdate
                    });
            }

            // Estimate ids are collected into a set, so an estimate shared by several items is
            // requested once.
            var costEstimateIds = costScheduleItems.Select(i => i.CostEstimateId).ToHashSet();
            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

            // Just the calculation results that we need
            var estimateLineResultIds = costScheduleItemCalculationResultsById.Value.Values
                .Select(i => i.CostEstimateCalculationResultId)
                .ToHashSet();

            // Estimate-level results, searched later by estimate line id to recover the resource
            // quantity of each line during a switch to Quantity mode.
            var costEstimateCalculationResultsById = _costEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, estimateLineResultIds);

            #endregion

            //Define resolution management
            var defines = CostEstimateLineHelper.GetChangedDefines(request.GlobalDefineResolutions, request.TakeOffSetResolutions);

            #region Restoring the paste directly to the cost estimate (rather than via the cost lines)

            // The snapshot below is taken before any change to the estimate, so undo restores the
            // state from before the paste.
            foreach (var item in costScheduleItems)
            {
                var estimate = costEstimatesById.GetValueOrDefault(item.CostEstimateId);

                if (estimate == null)
                {
                    // A missing estimate aborts the paste, even though earlier items in this loop
                    // may already have been pasted into.
                    throw new NullReferenceException(
                        $"The Cost Estimate with Id {item.CostEstimateId} was not found.");
                }

                // A null item quantity is recorded as 0, and the line number is formatted
                // culture-invariantly.
                var estimateDto = estimate
                    .ToDto<CostEstimateDto>(item.Id,
                        item.LineNumber.ToString(CultureInfo.InvariantCulture),
                        item.Quantity ?? 0, item.Duration, null);

                estimateDto.ManagedDefines = _managedDefinesDtoDomainService.CreateDefinesListDto(
                    projectId, estimate.ManagedDefines);

                restoreEstimatePerScheduleItem.Add(
                    item.Id,
                    estimateDto
                );

                // The action whose ParentId is this item; its target mode, quantity-reflection and
                // replace flags steer the paste.
                var estimateAction =
                    request.ScheduleItems.FirstOrDefault(i =>
                        i.ParentId == item.Id);

                if (estimateAction != null)
                {
                    var setCalcMode = estimateAction.ConvertEstimateToMode;

                    //Set to line mode, and fix the calculation results in accordance with the last calc results
                    if (setCalcMode != estimate.Mode)
                    {
                        // Runs only when the requested mode differs from the current one; the
                        // lines are rewritten in place before SetMode.
                        foreach (var line in estimate.Lines)
                        {
                            //When we switch from Resource to Line mode, set the quantity on the line to be the total calculated resource qty of the est line
                            //Why? Because we are disappearing the LP resource from the cost estimate
                            //And furthermore we can't do this later when we resolve the quantities from the target cost schedule - once the LP resource is gone the calc results won't be there
                            if (setCalcMode == CostEstimateCalculationMode.Quantity)
                            {
                                // The per-item result supplies the id of the estimate-level result
                                // whose LineResults are matched by line id.
                                var silLineCalculationResults =
                                    costScheduleItemCalculationResultsById.Value.GetValueOrDefault(
                                        item.Id);

                                var estimateCalculationResults =
                                    costEstimateCalculationResultsById.GetValueOrDefault(
                                        silLineCalculationResults
                                            .CostEstimateCalculationResultId);

                                if (estimateCalculationResults != null &&
                                    !estimateCalculationResults.LineResults.IsNullOrEmpty())
                                {
                                    var matching =
                                        estimateCalculationResults.LineResults.FirstOrDefault(
                                            l => l.Id == line.Id);

                                    if (matching != null)
                                    {
                                        // Example: a line whose calculated resource quantity was
                                        // 12.5 gets 12.5 as its entered quantity; a line with no
                                        // matching result keeps its old entered quantity.
                                        line.EnteredQuantity = matching.ResourceQuantity;
                                    }
                                }
                            }

                            // Production and number are reset to 1 on every line, whichever
                            // direction the mode changes.
                            line.EnteredProduction = 1m;
                            line.EnteredNumber = 1m;
                        }

                        // The mode changes only after the lines are adjusted, so
                        // estimateModeChange below compares the converted mode with the mode of
                        // the source.
                        estimate.SetMode(setCalcMode);
                    }

                    // When ReflectQuantityChange is unset or false, or the source quantity is zero,
                    // the ratio is 1; otherwise it is target quantity over source quantity, e.g.
                    // 50 / 20 = 2.5. A null item quantity makes the ratio null, and the paste then
                    // uses a ratio of 1.
                    var quantityRatio = !estimateActionsLookup[item.Id].ReflectQuantityChange.GetValueOrDefault() || request.SourceParentQuantity == 0m ? 1.0m : item.Quantity / request.SourceParentQuantity;

                    // True when the source mode differs from the target mode after any conversion
                    // above; passed on to PasteEstimate.
                    var estimateModeChange = estimate.Mode != request.CostEstimate.Mode;

                    // The first registration wins: an existing lookup for this item is kept
                    // unchanged. That same object is passed to PasteEstimate and later to the
                    // code-set transposition.
                    if (!request.CodeSetsPasteContext.DirectItemIdLookups.ContainsKey(estimateAction.ParentId))
                    {
                        request.CodeSetsPasteContext.DirectItemIdLookups.Add(estimateAction.ParentId, new ItemIdLookupsContext
                        {
                            PastedId = pastedCostEstimateParentId,
                            NewItemId = estimateAction.ParentId
                        });
                    }

                    // The line-count check is turned off, so the target estimate may have a
                    // different number of lines from the source. The null-coalescing turns a null
                    // ratio, from an item with no quantity, into 1.
                    var response2 = _costEstimatesUpdateDomainService.PasteEstimate(
                        projectId,
                        request.CostEstimate,
                        estimateAction.ConvertEstimateToMode,
                        estimate,
                        resources,
                        matrices,
                        request.ResourceIdUpdateLookup,
                        defines, request.CodeSetsPasteContext.DirectItemIdLookups.GetValueOrDefault(estimateAction.ParentId),
                        costEstimateLineCountMustMatchExistingData: false,
                        estimateAction.ReplaceExistingCostEstimate, estimateModeChange, quantityRatio ?? 1.0m);

                    // Records the ids of every line in the returned estimate lines; Add throws if
                    // the same item is processed twice.
                    addedLinesPerScheduleItem.Add(item.Id,
                        response2.EstimateLines
                            .Select(x => x.Id)
                            .ToArray());

                    //Whilst we're here fire the fact for logging, actually we're logging updates to the cost schedule but we don't have that anywhere in this scope
                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, item));
                    // Raised for each pasted item, right after its cost estimate update fact.
                    DomainFacts.Raise(new Facts.ShardChanged(item));
                }
            }

            #endregion

            // When nothing was pasted, no undo step is recorded and UndoOperationId stays unset.
            if (addedLinesPerScheduleItem.Any())
            {
                UnitOfWork.UndoableOperation.Include<UndoCostEstimateAppendPasteStep>(step =>
                {
                    step.ProjectId = projectId;
                    step.PreviousEstimatePerItemId = restoreEstimatePerScheduleItem;
                    // Copies each id array into a new one and puts an empty array in place of a
                    // null or empty entry, so the step never holds null.
                    step.PastedLineIdsByScheduleItemId = addedLinesPerScheduleItem.ToDictionaryWithCapacity(
                        k => k.Key,
                        v => v.Value.IsNullOrEmpty() ? System.Array.Empty<Guid>() : v.Value.Select(i => i).ToArray());
                });

                // Lets the caller refer to the undo operation that now covers this paste.
                response.UndoOperationId = UnitOfWork.UndoableOperation.Id;
            }

            response.AddedLinesPerScheduleItem = addedLinesPerScheduleItem;
            response.RestoreEstimatePerScheduleItem = restoreEstimatePerScheduleItem;

            // Runs after the loop, so DirectItemIdLookups holds an entry for each pasted target
            // item.
            var costEstimateCodeSetAllocations =
                TransposeCostEstimateCodeSetAllocations(request.Source, pastedCostEstimateParentId,
                    request.CodeSetsPasteContext.DirectItemIdLookups,
                    request.CodeSetsPasteContext);

            response.CodeSetsPasteContext = costEstimateCodeSetAllocations;

            return response;
        }
    }
}
