/*
 * Partial class of the overhead cost schedule item update service. It rebuilds pasted code-set
 * allocations so they point at overhead schedule items, and clears cost estimate lines from
 * editable items while returning each estimate as it was before the clear. It also applies
 * anticipated value, highlight, underline and italics edits. Every public method loads the
 * schedule aggregate for writing through the repository with the service's unit of work and finds
 * items by id. The update methods report ids they cannot find in the response's
 * FailedUpdatedItems.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Direct and group-resource sources first add copies of their allocations for
        /// pastedCostEstimateParentId to each code's overhead allocation list, changing the input
        /// context in place. They then jump to the shared default step, which builds a new context.
        /// There, only overhead allocations whose CostScheduleItemId matches some lookup's PastedId
        /// survive, re-keyed to that lookup's NewItemId.
        /// </summary>
        private CodeSetsPasteContext TransposeCostEstimateCodeSetAllocations(CostEstimateSource requestSource, Guid pastedCostEstimateParentId, Dictionary<Guid, ItemIdLookupsContext> itemLookups, CodeSetsPasteContext codeSetsPasteContext)
        {
            switch (requestSource)
            {
                case CostEstimateSource.DirectCostSchedule:
                    //clipboard came from direct cost estimate line so transpose allocations
                    //create as row related resource allocations so they do not transpose back on next paste
                    foreach (var codeSetPasteRequest in codeSetsPasteContext.CodeSets)
                    {
                        foreach (var code in codeSetPasteRequest.CodeSet.Items)
                        {
                            // ToArray takes a snapshot of the matching allocations before the
                            // direct list is cleared a few lines below.
                            var sourceAllocations = code.DirectCostEstimateLineAllocations.Where(a => a.CostScheduleItemId == pastedCostEstimateParentId).ToArray();

                            code.OverheadCostEstimateLineAllocations.AddRange(sourceAllocations.Select(a => new OverheadCostEstimateLineCodeAllocationClipboardModel
                            {
                                CodeId = a.CodeId,
                                CostScheduleItemId = pastedCostEstimateParentId,
                                CostEstimateLineId = a.CostEstimateLineId,
                                Percent = a.Percent,
                                Type = CodeAllocationType.RowRelatedResource
                            }));

                            //clear all derived allocations now that they have been transposed
                            //otherwise, they overwrite the saved allocations causing the paste to fail validation
                            code.DirectCostEstimateLineAllocations.Clear();
                        }
                    }
                    // C# forbids falling through from one case to the next, so goto default sends
                    // control into the shared rebuild step.
                    goto default;
                case CostEstimateSource.GroupResource:
                    foreach (var codeSetPasteRequest in codeSetsPasteContext.CodeSets)
                    {
                        foreach (var code in codeSetPasteRequest.CodeSet.Items)
                        {
                            // Group-resource allocations are matched on GroupResourceId rather
                            // than CostScheduleItemId, but they still become overhead allocations
                            // keyed by the pasted parent id.
                            var sourceAllocations = code.GroupResourceEstimateLineAllocations.Where(a => a.GroupResourceId == pastedCostEstimateParentId).ToArray();

                            code.OverheadCostEstimateLineAllocations.AddRange(sourceAllocations.Select(a => new OverheadCostEstimateLineCodeAllocationClipboardModel
                            {
                                CodeId = a.CodeId,
                                CostScheduleItemId = pastedCostEstimateParentId,
                                CostEstimateLineId = a.CostEstimateLineId,
                                Percent = a.Percent,
                                Type = CodeAllocationType.RowRelatedResource
                            }));
                        }
                    }
                    //no clearing of source as the object recieving the paste is the overhead item parent
                    //likewise, when editing we can proceed to work with both allocations
                    goto default;
                case CostEstimateSource.OverheadCostSchedule:
                // An overhead source needs no source-specific step; its overhead allocations
                // already carry the pasted item ids the rebuild matches on.
                default:
                    var allCodeSets = new List<CodeSetPasteRequest>();

                    foreach (var codeSetPasteRequest in codeSetsPasteContext.CodeSets)
                    {
                        var transposedItems = new List<CodeClipboardModel>();

                        foreach(var code in codeSetPasteRequest.CodeSet.Items)
                        {
                            // Identity fields are copied and the resource and group-resource lists
                            // are rebuilt as new lists. Adding to or removing from the result's
                            // lists therefore leaves the input's lists as they were, although the
                            // allocation objects themselves are shared.
                            var transposedItem = new CodeClipboardModel
                            {
                                Id = code.Id,
                                Name = code.Name,
                                ParentId = code.ParentId,
                                Description = code.Description,
                                ResourceAllocations = new List<ResourceCodeAllocationClipboardModel>(code.ResourceAllocations),
                                GroupResourceEstimateLineAllocations = new List<GroupResourceEstimateLineCodeAllocationClipboardModel>(code.GroupResourceEstimateLineAllocations)
                            };

                            var transposedAllocations = new List<OverheadCostEstimateLineCodeAllocationClipboardModel>();
                            // A lookup is chosen when at least one of this code's overhead
                            // allocations carries its PastedId. Allocations whose item id matches
                            // no lookup are left out of the new item entirely.
                            foreach(var allocation in itemLookups.Where(kvp => code.OverheadCostEstimateLineAllocations.Any(c => c.CostScheduleItemId == kvp.Value.PastedId)).Select(kvp => kvp.Value).ToArray())
                            {
                                var allocationsForItem = code.OverheadCostEstimateLineAllocations.Where(a => a.CostScheduleItemId == allocation.PastedId).ToArray();
                                // Example: an allocation with CostScheduleItemId A, under a lookup
                                // with PastedId A and NewItemId B, comes out with
                                // CostScheduleItemId B, the same code, percent and line, and type
                                // RowRelatedResource.
                                var transposed = allocationsForItem.Select(a => new OverheadCostEstimateLineCodeAllocationClipboardModel
                                {
                                    Type = CodeAllocationType.RowRelatedResource,
                                    CodeId = a.CodeId,
                                    Percent = a.Percent,
                                    CostEstimateLineId = a.CostEstimateLineId,
                                    CostScheduleItemId = allocation.NewItemId
                                }).ToArray();

                                transposedAllocations.AddRange(transposed);
                            }

                            // The new item gets only the re-keyed list, never the code's original
                            // overhead allocations.
                            transposedItem.OverheadCostEstimateLineAllocations = transposedAllocations;
                            transposedItems.Add(transposedItem);
                        }

                        // The code set keeps its own fields but takes the new item list, so the
                        // input code set object is not reused.
                        var transposedCodeSet = new CodeSetClipboardModel
                        {
                            Id = codeSetPasteRequest.CodeSet.Id,
                            Name = codeSetPasteRequest.CodeSet.Name,
                            Description = codeSetPasteRequest.CodeSet.Description,
                            ValuesCalculatedBasedOnSpreadResults = codeSetPasteRequest.CodeSet.ValuesCalculatedBasedOnSpreadResults,
                            SourceProjectId = codeSetPasteRequest.CodeSet.SourceProjectId,
                            Items = transposedItems,
                        };

                        allCodeSets.Add(new CodeSetPasteRequest { CodeSet = transposedCodeSet });
                    }

                    // Only the code sets are new; the lookup dictionaries are passed on by
                    // reference from the input context.
                    return new CodeSetsPasteContext
                    {
                        CodeSets = allCodeSets,
                        ResourceIdLookups = codeSetsPasteContext.ResourceIdLookups,
                        OverheadItemIdLookups = codeSetsPasteContext.OverheadItemIdLookups,
                        DirectItemIdLookups = codeSetsPasteContext.DirectItemIdLookups,
                        MatrixIdLookups = codeSetsPasteContext.MatrixIdLookups,
                        MatrixCostEstimateTemplateIdLookups = codeSetsPasteContext.MatrixCostEstimateTemplateIdLookups
                    };
            }
        }

        /// <summary>
        /// Clears every line from the estimates of the requested items, skipping items that are
        /// quoted or whose state is read-only under the project workflow settings. The response
        /// maps each cleared item's id to a DTO of its estimate as it stood before the clear, so
        /// the UI can restore it.
        /// </summary>
        public OverheadCostScheduleClearCostEstimateResponse ClearCostEstimateLines(Guid projectId, OverheadCostScheduleClearCostEstimateRequest request)
        {
            var response = new OverheadCostScheduleClearCostEstimateResponse();
            var restoreInfoByItemId = new Dictionary<Guid, CostEstimateDto>();

            // Determine read-only state for each CostScheduleItemState
            var readOnlyStatusByState = GetReadOnlyStatusByState(projectId);

            // The schedule is loaded for writing so the item lookups and any changes go through
            // this unit of work.
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, this.UnitOfWork);

            // An item is kept only when its state maps to false in the read-only map and IsQuoted
            // is false.
            var updatableItems = schedule.ItemsById
                .TryGetMany(request.ScheduleItemIds)
                .Where((item) => !readOnlyStatusByState[item.ItemState] && !item.IsQuoted)
                .ToArray();

            // The set holds each estimate id once, even when several items point at the same
            // estimate.
            var estimateIds = updatableItems.Select(i => i.CostEstimateId).ToHashSet();

            // Get estimates from the provided schedule items
            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, estimateIds);

            // Set them all to no lines
            foreach (var item in updatableItems)
            {
                // An item whose estimate was not returned is skipped; it gets no restore entry and
                // raises no fact.
                var costEstimate = costEstimatesById.GetValueOrDefault(item.CostEstimateId);

                if (costEstimate is not null)
                {
                    // Save the original set of cost estimate lines for response purposes
                    var restoreInfo = CostEstimateTranslation.ToDto<CostEstimateDto>(
                        costEstimate: costEstimate,
                        parentId: item.Id,
                        parentCode: item.LineNumber.ToString(CultureInfo.InvariantCulture),
                        parentQuantity: item.Quantity ?? 0,
                        parentDuration: item.Duration);

                    // Add our managed defines
                    restoreInfo.ManagedDefines = _managedDefineDtoDomainService.CreateDefinesListDto(projectId, costEstimate.ManagedDefines);

                    // Save so that the UI can be updated
                    restoreInfoByItemId.Add(item.Id, restoreInfo);

                    // Perform our action on the entity
                    costEstimate.RemoveAllLines(projectId);

                    // One fact is raised per cleared item, after its lines have been removed.
                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(projectId, item));
                }
            }

            // Items that were filtered out or had no estimate are absent from this map.
            response.RestoreEstimatePerScheduleItem = restoreInfoByItemId;

            return response;
        }

        /// <summary>
        /// Builds a map from item state to read-only flag. Unfinished is never read-only; Finished
        /// and Check follow the project's workflow properties. Only these three states are keys, so
        /// indexing the map with any other state throws KeyNotFoundException.
        /// </summary>
        private Dictionary<CostScheduleItemState, bool> GetReadOnlyStatusByState(Guid projectId)
        {
            var projectProperties = _projectPropertiesDomainService.GetProjectWorkflowProperties(projectId);

            // Create dict for easy determination of Read Only status per CostScheduleItemState
            return new Dictionary<CostScheduleItemState, bool>()
            {
                { CostScheduleItemState.Unfinished, false },
                { CostScheduleItemState.Finished, projectProperties.FinishedCostEstimatesAreReadOnly },
                { CostScheduleItemState.Check, projectProperties.CheckCostEstimatesAreReadOnly },
            };
        }

        /// <summary>
        /// Applies each request's anticipated value and type in order. At the first id not found in
        /// the schedule, it records that id and returns at once. Requests before it remain applied
        /// to the aggregate, and later ones are never tried.
        /// </summary>
        public UpdateOverheadCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValues(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> requests)
        {
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, this.UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemAnticipatedValueResponse();

            foreach (var req in requests)
            {
                if (!schedule.ItemsById.TryGetValue(req.Id, out var scheduleItem))
                {
                    // Only this first missing id is reported, because the method returns right
                    // after.
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Unable to find Schedule Item that the change has been requested against." });
                    return response;
                }

                scheduleItem.SetAnticipatedValue(projectId, req.AnticipatedValue, req.AnticipatedValueType);
            }

            return response;
        }

        /// <summary>
        /// Sets the highlight on each found item. Unlike UpdateAnticipatedValues, a missing id is
        /// recorded and the loop goes on to the remaining requests.
        /// </summary>
        public UpdateOverheadCostScheduleItemHighlightResponse UpdateHighlight(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemHighlightRequestDto> requests)
        {
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, this.UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemHighlightResponse();

            foreach (var req in requests)
            {
                if (schedule.ItemsById.TryGetValue(req.Id, out var items))
                {
                    items.SetHighlight(projectId, req.Highlight);
                }
                else
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Same pattern as UpdateHighlight, for the underline flag: found items are updated and
        /// each missing id is recorded without stopping.
        /// </summary>
        public UpdateOverheadCostScheduleItemUnderlineResponse UpdateUnderline(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemUnderlineRequestDto> requests)
        {
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, this.UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemUnderlineResponse();

            foreach (var req in requests)
            {
                if (schedule.ItemsById.TryGetValue(req.Id, out var items))
                {
                    items.SetUnderline(projectId, req.Underline);
                }
                else
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }
        /// <summary>
        /// Same pattern as UpdateHighlight, for the italics flag: found items are updated and each
        /// missing id is recorded without stopping.
        /// </summary>
        public UpdateOverheadCostScheduleItemItalicsResponse UpdateItalics(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemItalicsRequestDto> requests)
        {
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, this.UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemItalicsResponse();

            foreach (var req in requests)
            {
                if (schedule.ItemsById.TryGetValue(req.Id, out var items))
                {
                    items.SetItalics(projectId, req.Italics);
                }
                else
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }
    }
}
