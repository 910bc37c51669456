/*
 * Restores direct cost schedule items to earlier states (formula, quantity, item type, provisional
 * sum) from preserved-state DTOs, and replaces an item's cost estimate from a DTO. Each restore
 * loads the schedule through the repository for writing within UnitOfWork, looks up each requested
 * item by Id, and throws ExpertEstimationException for an unknown Id before applying the item's
 * own restore or set methods. The formula and quantity restores load the cost estimates of all
 * schedule items in one batch. For each item with a loaded estimate, they rebuild its lines
 * through RestoreCostEstimateLines and raise domain facts. They then update effective parents
 * once, after the loop. The quantity and item-type restores undo the given undoable operation
 * before loading the schedule.
 */
using Autofac;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Requests are applied in order, so if a later Id is unknown, earlier items have already
        /// been changed on the loaded aggregate when the exception is thrown.
        /// </summary>
        public DirectCostScheduleRestoreFormulaResponse RestoreFormula(Guid projectId, 
            int clientId, 
            IEnumerable<DirectCostScheduleItemFormulaRestoreDto> requests,
            Guid undoableOperationId)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var changedItems = new List<IDirectCostScheduleItem>();
            // Ids are gathered from every item in the schedule, not only the requested ones, so a
            // single fetch serves the whole loop. The HashSet collapses items that share an
            // estimate Id.
            var costEstimateIds = directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            // Estimates are later read with GetValueOrDefault, so an item whose estimate is not in
            // this dictionary skips the line rebuild and fact instead of failing.
            var costEstimatesById =  _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

            foreach (var previousState in requests)
            {

                if ( !directCostSchedule.ItemsById.TryGetValue(previousState.Id, out var directCostScheduleItem))
                {
                    throw new  ExpertEstimationException($"Direct Cost Item with Id {previousState.Id} was not found.");
                }

                var reInsertModel = previousState.PreviousState.OriginalCostScheduleItem;
                // The formula string from the reinsert model is turned into a calculation formula
                // by the factory. Its unit is passed alongside it.
                var calcFormula =_formulaFactory.Create(previousState.PreviousState.OriginalCostScheduleItem.Formula);

                // The previous-state DTO is rebuilt field by field from the reinsert model, with
                // both nested Id fields set to the request Id. It carries quantity, estimate,
                // resource, anticipated value and duration data along with the formula.
                directCostScheduleItem.RestoreFormulaFromPreviousState(projectId,
                                                                        calcFormula,
                                                                        previousState.PreviousState.OriginalCostScheduleItem.Unit,
                                                                        new CostScheduleItemFormulaChangingPreviousStateDto
                                                                        {
                                                                            Id = previousState.Id,
                                                                            Formula = reInsertModel.Formula,
                                                                            CostScheduleItemQuantityChangingPreviousState = new CostScheduleItemQuantityChangingPreviousStateDto
                                                                            {
                                                                                Id= previousState.Id,
                                                                                Quantity = reInsertModel.Quantity,
                                                                                EstimatedQuantity = reInsertModel.EstimateQuantity,
                                                                                ResourceId = reInsertModel.ResourceId,
                                                                                Unit = reInsertModel.Unit,
                                                                                AnticipatedValue = reInsertModel.AnticipatedValue,
                                                                                AnticipatedValueType = reInsertModel.AnticipatedValueType,
                                                                                DurationType = reInsertModel.DurationType,
                                                                                Duration = reInsertModel.Duration,
                                                                            }
                                                                        });

                // The same changedItems list is passed on every iteration and handed to
                // UpdateEffectiveParentIds once after the loop. Here this happens for every
                // restored item, whether or not its cost estimate was loaded.
                GetEffectiveParentIds(directCostScheduleItem, directCostSchedule.ItemsById.Values, changedItems);

                var costEstimate = costEstimatesById.GetValueOrDefault(directCostScheduleItem.CostEstimateId);
                if (costEstimate != null)
                {
                    // The estimate's lines are replaced with the preserved ones before the update
                    // fact is raised for the schedule item.
                    RestoreCostEstimateLines(projectId, costEstimate, previousState.PreviousState.OriginalCostScheduleItem);

                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, directCostScheduleItem));
                }
            }
           
            // One call after the loop covers the whole batch rather than one call per item.
            UpdateEffectiveParentIds(projectId, 
                                     directCostSchedule.ItemsById.Values,
                                     changedItems);

            return new DirectCostScheduleRestoreFormulaResponse();
        }

        /// <summary>
        /// The undoable operation is undone before the schedule is loaded. Two lists are kept:
        /// changedItems collects every restored item for the bulk fact, while effectiveParentItems
        /// is only passed to GetEffectiveParentIds for items whose estimate was loaded.
        /// </summary>
        public DirectCostScheduleRestoreQuantityResponse RestoreQuantity(Guid projectId, 
            IEnumerable<DirectCostScheduleItemQuantityRestoreDto> requests, 
            Guid undoableOperationId)
        {
            _undoableOperationManager.Undo(undoableOperationId);

            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var changedItems = new List<ICostScheduleItem>();
            var effectiveParentItems = new List<IDirectCostScheduleItem>();
            var costEstimateIds = directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

            foreach (var previousState in requests)
            {

                if (!directCostSchedule.ItemsById.TryGetValue(previousState.Id, out var directCostScheduleItem))
                {
                    throw new ExpertEstimationException($"Direct Cost Item with Id {previousState.Id} was not found.");
                }

                // The matrix item identifier is restored separately from the original item, after
                // the preserved quantity state is applied.
                directCostScheduleItem.RestoreQuantityFromPreservedState(projectId, previousState.PreviousQuantityState.PreviousQuantityState, false);
                directCostScheduleItem.SetMatrixItemIdentifier(projectId, previousState.PreviousQuantityState.OriginalCostScheduleItem.MatrixItemIdentifier);
                changedItems.Add(directCostScheduleItem);

                // The hidden flag is only restored for contributing items in Standard mode. Other
                // items keep their current flag.
                if (previousState.PreviousQuantityState.OriginalCostScheduleItem.ItemType == CostScheduleItemType.Contributing)
                {
                    if (previousState.PreviousQuantityState.OriginalCostScheduleItem.Mode == CostScheduleItemMode.Standard 
                        || previousState.PreviousQuantityState.OriginalCostScheduleItem.Mode == CostScheduleItemMode.Standard)
                    {
                        // Comparing first means SetIsHidden is only called when the flag actually
                        // differs.
                        if (directCostScheduleItem.IsHidden != previousState.PreviousQuantityState.OriginalCostScheduleItem.IsHidden)
                        {
                            directCostScheduleItem.SetIsHidden(projectId, previousState.PreviousQuantityState.OriginalCostScheduleItem.IsHidden);
                        }
                    }
                }

                // Duration and duration type are restored for each item, regardless of type or
                // mode.
                directCostScheduleItem.SetDuration(projectId, previousState.PreviousQuantityState.OriginalCostScheduleItem.Duration);
                directCostScheduleItem.SetDurationType(projectId, previousState.PreviousQuantityState.OriginalCostScheduleItem.DurationType);

                var costEstimate = costEstimatesById.GetValueOrDefault(directCostScheduleItem.CostEstimateId);
                if (costEstimate != null)
                {
                    RestoreCostEstimateLines(projectId, costEstimate, previousState.PreviousQuantityState.OriginalCostScheduleItem);

                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, directCostScheduleItem));

                    // Unlike RestoreFormula, effective parents are only gathered here when the
                    // item's cost estimate was found.
                    GetEffectiveParentIds(directCostScheduleItem, directCostSchedule.ItemsById.Values, effectiveParentItems);
                }
            }

            UpdateEffectiveParentIds(projectId, directCostSchedule.ItemsById.Values, effectiveParentItems);

            // One bulk fact covers all restored items; a restore applies no prorata, so no
            // ineligible cost estimate lines are reported.
            RaiseBulkItemQuantityChangeFact(projectId, changedItems, ineligibleCostEstimateLinesExist: false);

            return new DirectCostScheduleRestoreQuantityResponse();
        }

        /// <summary>
        /// RevertItemTypes is keyed by schedule item Id, with each value holding the original type
        /// and hidden flag. No cost estimates are touched and this method raises no facts.
        /// </summary>
        public  RevertDirectCostScheduleRestoreItemTypesResponse RestoreItemTypes(Guid projectId,
           RestoreDirectCostScheduleItemTypesRequest request)
        {
            _undoableOperationManager.Undo(request.UndoableOperationId);

            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var revertItemType in request.RevertItemTypes)
            {
                if(!directCostSchedule.ItemsById.TryGetValue(revertItemType.Key, out var directCostScheduleItem))
                {
                    throw new ExpertEstimationException($"Direct Cost Item with Id {revertItemType.Key} was not found.");
                }

                // The type is set before the hidden check so that the check below uses the
                // restored type.
                directCostScheduleItem.SetItemType(projectId, revertItemType.Value.OriginalItemType);

                // The hidden flag is only restored when the item reverts to Contributing. It is
                // then set only if it differs from the current flag.
                if (revertItemType.Value.OriginalItemType == CostScheduleItemType.Contributing)
                {
                    if (directCostScheduleItem.IsHidden != revertItemType.Value.OriginalIsHiddenState)
                    {
                        directCostScheduleItem.SetIsHidden(projectId, revertItemType.Value.OriginalIsHiddenState);
                    }
                }
            }

            return new RevertDirectCostScheduleRestoreItemTypesResponse();
        }

        /// <summary>
        /// All existing lines are removed first. If the preserved item has no cost estimate, the
        /// estimate is left empty and no facts are raised here. Otherwise the mode is restored and
        /// lines are inserted in ascending LineNumber order; for example, preserved lines numbered
        /// 3, 1, 2 are inserted as 1, 2, 3.
        /// </summary>
        private static void RestoreCostEstimateLines(Guid projectId, 
            IUpdatableCostEstimate estimate,
            CostScheduleItemReInsertModel previousCostScheduleItem)
        {
            estimate.RemoveAllLines(projectId);

            if(previousCostScheduleItem.CostEstimate is not null)
            {
                estimate.SetMode(previousCostScheduleItem.CostEstimate.Mode);

                // The Select is lazy, so ToArray is what actually runs InsertLine for each line.
                // Without it, nothing would be inserted before the facts below are raised.
                var lines = previousCostScheduleItem.CostEstimate.Lines
                    .OrderBy(l => l.LineNumber)
                    .Select(line =>
                    {
                        // Each preserved line becomes a new CostEstimateLine that keeps its
                        // original Id, line number, formula, formatting flags and tags.
                        var destructured = new CostEstimateLine(line.Id,
                                                                line.LineNumber,
                                                                line.Description,
                                                                line.Quantity,
                                                                line.Production,
                                                                line.Number,
                                                                line.ResourceId,
                                                                line.MatrixItemIdentifier,
                                                                line.Formula,
                                                                line.IsExcluded,
                                                                line.Highlight,
                                                                line.IsBold,
                                                                line.IsUnderlined,
                                                                line.IsItalics,
                                                                line.Tags);

                        estimate.InsertLine(projectId, destructured);
                        return destructured;
                    })
                    .ToArray();

                // ShardChanged is raised for the estimate before CostEstimateLinesAdded reports
                // the same array of inserted lines.
                DomainFacts.Raise(new ShardChanged(estimate));
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, lines));
            }
        }

        /// <summary>
        /// The schedule is loaded with GetForRead because the item is only looked up here, not
        /// modified. The estimate update itself is delegated to the cost estimate service.
        /// </summary>
        public UpdateDirectCostScheduleItemCostEstimateResponse UpdateCostEstimate(Guid projectId,
            Guid scheduleItemId,
            UpdateCostEstimateDto costEstimateDto)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, false);

            if(!directCostSchedule.ItemsById.TryGetValue(scheduleItemId, out var directCostScheduleItem))
            {
                throw new ExpertEstimationException($"Direct Cost Item with Id {scheduleItemId} was not found.");
            }

            var costEstimate = _costEstimatesUpdateDomainService.UpdateCostEstimateFromDto(projectId,
                                                                                            directCostScheduleItem.CostEstimateId,
                                                                                            costEstimateDto);

            // The reset fact is raised after the estimate has been replaced.
            DomainFacts.Raise(new DirectCostScheduleItemCostEstimateReset(projectId, directCostScheduleItem));


            // Eligibility is computed from the estimate returned by the update and the item's
            // current Quantity. The result is published as a fact rather than stored on the item
            // here.
            var isProrataableDirectCostItem = CostEstimateValidator.IsEligibleForProrataChange(
                costEstimate,
                directCostScheduleItem.Quantity);

            DomainFacts.Raise(new DirectCostScheduleItemIsEligibleForProrataChanged(projectId, directCostScheduleItem.Id, isProrataableDirectCostItem));


            return new UpdateDirectCostScheduleItemCostEstimateResponse();
        }

        /// <summary>
        /// Each preserved-state DTO is passed whole to the item, which restores its own provisional
        /// sum. There is no undo call and no cost estimate work in this method.
        /// </summary>
        public RevertDirectCostScheduleProvisionalSumResponse RestoreProvisionalSum(Guid projectId,
           int clientId,
           IEnumerable<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var previousState in requests)
            {
                if (!directCostSchedule.ItemsById.TryGetValue(previousState.Id, out var directCostScheduleItem))
                {
                    throw new ExpertEstimationException($"Direct Cost Item with Id {previousState.Id} was not found.");
                }

                directCostScheduleItem.RestoreProvisionalSumFromPreservedState(projectId, previousState);
            }

            return new RevertDirectCostScheduleProvisionalSumResponse();
        }
    }
}
