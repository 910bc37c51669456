/*
 * Supports pasting into, clearing and restoring the cost estimates of direct cost schedule items.
 * TransposeCostEstimateCodeSetAllocations rewrites the code allocations of pasted code sets so
 * they point at direct cost schedule items. For overhead or group resource sources it first
 * converts those allocations, and then it remaps every direct allocation from its pasted item id
 * to the new item id. ClearCostEstimateLines saves a DTO copy of each editable selected item's
 * estimate, removes all its lines and returns the copies. RevertCostEstimateLinesPaste takes
 * per-item estimates, wipes the current lines and rebuilds them. Both update paths load the
 * schedule for writing through UnitOfWork, fetch the updatable cost estimates in one batch and
 * raise domain facts for each changed item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService
        : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        ///     This method will turn the Source Indirect and Group Resource Allocations that were pasted into the target
        ///     CodeSet. This is useful when an indirect or group cost estimate is pasted into a cost estimate that's parented
        ///      to a direct cost estimate line.
        ///      For example:
        ///      if you copy an indirect cost estimate that's parented to a group
        ///      resource and paste it into a Direct Cost Estimate, it's necessary to transpose the Resource allocations
        ///      into Direct Cost Estimate Line Allocations
        /// </summary>
        /// <param name="requestSource">
        ///     the CostEstimateSource of the copied cost estimate, e.g.
        ///     CostEstimateSource.OverheadCostSchedule
        /// </param>
        /// <param name="pastedCostEstimateParentId">
        ///     the line that the cost estimate will be pasted to, i.e. the copied cost
        ///     estimate will be a child of this object
        /// </param>
        /// <param name="itemLookups">
        ///     a mapping of the item that the cost estimate was copied from to the item ID of
        ///     the item that it was pasted into
        /// </param>
        /// <param name="codeSetsPasteContext">contains the CodeSets to be pasted and allocated</param>
        /// <returns>
        ///     A codeset with reallocated codeSets for the new specificied parent
        /// </returns>
        private CodeSetsPasteContext TransposeCostEstimateCodeSetAllocations(
            CostEstimateSource requestSource,
            Guid pastedCostEstimateParentId,
            Dictionary<Guid, ItemIdLookupsContext> itemLookups,
            CodeSetsPasteContext codeSetsPasteContext)
        {
            // Only OverheadCostSchedule and GroupResource need conversion; any other source goes
            // straight to the remapping pass below, so its codes keep only their existing direct
            // allocations.
            switch (requestSource)
            {
                case CostEstimateSource.OverheadCostSchedule:
                    foreach (var codeSetPasteRequest in codeSetsPasteContext.CodeSets)
                    {
                        foreach (var code in codeSetPasteRequest.CodeSet.Items)
                        {
                            // Only overhead allocations on the paste parent are converted; each
                            // becomes a direct allocation with the same code, line, percent and
                            // type, tagged with the parent id so the remapping pass can find it
                            // through itemLookups.
                            var overheadAllocation = code.OverheadCostEstimateLineAllocations
                                .Where(a => a.CostScheduleItemId == pastedCostEstimateParentId).ToArray();
                            code.DirectCostEstimateLineAllocations.AddRange(
                                overheadAllocation.Select(a =>
                                    new DirectCostEstimateLineCodeAllocationClipboardModel
                                    {
                                        CodeId = a.CodeId, CostScheduleItemId = pastedCostEstimateParentId,
                                        CostEstimateLineId = a.CostEstimateLineId, Percent = a.Percent, Type = a.Type
                                    }));
                            // Clearing removes every overhead allocation, including those for
                            // other schedule items that were not converted.
                            code.OverheadCostEstimateLineAllocations.Clear();
                        }
                    }
                    break;

                case CostEstimateSource.GroupResource:
                    foreach (var codeSetPasteRequest in codeSetsPasteContext.CodeSets)
                    {
                        foreach (var code in codeSetPasteRequest.CodeSet.Items)
                        {
                            // Group resource allocations match on GroupResourceId rather than
                            // CostScheduleItemId, and unlike the overhead case they are left in
                            // place, so they are also copied into the rebuilt code below.
                            var groupResourceAllocation = code.GroupResourceEstimateLineAllocations
                                .Where(a => a.GroupResourceId == pastedCostEstimateParentId).ToArray();
                            code.DirectCostEstimateLineAllocations.AddRange(
                                groupResourceAllocation.Select(a =>
                                    new DirectCostEstimateLineCodeAllocationClipboardModel
                                    {
                                        CodeId = a.CodeId, CostScheduleItemId = pastedCostEstimateParentId,
                                        CostEstimateLineId = a.CostEstimateLineId, Percent = a.Percent, Type = a.Type
                                    }));
                        }
                    }

                    break;
            }

            // Second pass: every code set and code is rebuilt as a new clipboard model, so the
            // returned context does not share its CodeSets list or code objects with the input,
            // and overhead allocations are not copied across.
            var newCodeSets = new List<CodeSetPasteRequest>();
            foreach (var codeSetsPaste in codeSetsPasteContext.CodeSets)
            {
                var codes = new List<CodeClipboardModel>();
                foreach (var code in codeSetsPaste.CodeSet.Items)
                {
                    var codeClipboardModel = new CodeClipboardModel
                    {
                        Id = code.Id,
                        Name = code.Name,
                        ParentId = code.ParentId,
                        Description = code.Description,
                        ResourceAllocations = new List<ResourceCodeAllocationClipboardModel>(code.ResourceAllocations),
                        GroupResourceEstimateLineAllocations = new List<GroupResourceEstimateLineCodeAllocationClipboardModel>(code.GroupResourceEstimateLineAllocations)
                    };

                    // Picks the lookup entries whose PastedId is used by at least one direct
                    // allocation of this code. Direct allocations whose item id matches no
                    // PastedId are dropped from the result. If two entries share a PastedId, the
                    // matching allocations are emitted once per entry.
                    var directCostEstimateLineAllocations = itemLookups
                        .Where(i => code.DirectCostEstimateLineAllocations.Any(c => c.CostScheduleItemId == i.Value.PastedId))
                        .Select(kvp => kvp.Value).ToArray();

                    var updatedAllocations = new List<DirectCostEstimateLineCodeAllocationClipboardModel>();
                    foreach (var allocation in directCostEstimateLineAllocations)
                    {
                        // Worked example: an allocation with CostScheduleItemId P and a lookup
                        // entry with PastedId P and NewItemId N yield a copy with
                        // CostScheduleItemId N, with code, line, percent and type unchanged.
                        // Converted allocations, tagged with the paste parent id, survive only if
                        // some entry's PastedId equals that parent id.
                        var lines = code.DirectCostEstimateLineAllocations.Where(a => a.CostScheduleItemId == allocation.PastedId)
                            .Select(a =>
                             new DirectCostEstimateLineCodeAllocationClipboardModel
                             {
                                 Type = a.Type,
                                 CodeId = a.CodeId,
                                 Percent = a.Percent,
                                 CostEstimateLineId = a.CostEstimateLineId,
                                 CostScheduleItemId = allocation.NewItemId
                             }).ToArray();
                        updatedAllocations.AddRange(lines);
                    }

                    codeClipboardModel.DirectCostEstimateLineAllocations = updatedAllocations;
                    codes.Add(codeClipboardModel);
                }

                // Code set metadata is copied unchanged; only Items is replaced with the rebuilt
                // codes.
                var clipboardModel = new CodeSetClipboardModel
                {
                    Id = codeSetsPaste.CodeSet.Id,
                    Name = codeSetsPaste.CodeSet.Name,
                    Description = codeSetsPaste.CodeSet.Description,
                    ValuesCalculatedBasedOnSpreadResults =
                        codeSetsPaste.CodeSet.ValuesCalculatedBasedOnSpreadResults,
                    SourceProjectId = codeSetsPaste.CodeSet.SourceProjectId,
                    Items = codes
                };

                newCodeSets.Add(new CodeSetPasteRequest { CodeSet = clipboardModel });
            }

            // The id lookup maps are passed through as the same references; only CodeSets is new.
            return new CodeSetsPasteContext
            {
                CodeSets = newCodeSets,
                ResourceIdLookups = codeSetsPasteContext.ResourceIdLookups,
                OverheadItemIdLookups = codeSetsPasteContext.OverheadItemIdLookups,
                DirectItemIdLookups = codeSetsPasteContext.DirectItemIdLookups,
                MatrixIdLookups = codeSetsPasteContext.MatrixIdLookups,
                MatrixCostEstimateTemplateIdLookups = codeSetsPasteContext.MatrixCostEstimateTemplateIdLookups
            };
        }

        /// <summary>
        /// Maps each item state to whether its cost estimate is read only under the project's
        /// workflow settings. Unfinished is never read only, while Check and Finished follow the
        /// two project flags. ClearCostEstimateLines indexes this map with each item's state, so
        /// every state it meets must be one of these three keys.
        /// </summary>
        private Dictionary<CostScheduleItemState, bool> GetReadOnlyStatusByState(Guid projectId)
        {
            ProjectPropertiesWorkflowDto projectWorkflowProperties =
                _projectPropertiesDomainService.GetProjectWorkflowProperties(projectId);
            return new Dictionary<CostScheduleItemState, bool>
            {
                { CostScheduleItemState.Unfinished, false },
                { CostScheduleItemState.Check, projectWorkflowProperties.CheckCostEstimatesAreReadOnly },
                { CostScheduleItemState.Finished, projectWorkflowProperties.FinishedCostEstimatesAreReadOnly }
            };
        }

        public DirectCostScheduleClearCostEstimateResponse ClearCostEstimateLines(Guid projectId,
            DirectCostScheduleClearCostEstimateRequest request)
        {
            var response = new DirectCostScheduleClearCostEstimateResponse();
            var estimatesPerScheduleItem = new Dictionary<Guid, CostEstimateDto>();
            Dictionary<CostScheduleItemState, bool> readOnlyStatusByState = GetReadOnlyStatusByState(projectId);

            // Only items that are requested and editable are cleared: those in a read-only state
            // or marked as quoted are left out without any error.
            IDirectCostScheduleItem[] items = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork)
                .ItemsById.Values.Where(i =>
                    request.ScheduleItemIds.Contains(i.Id) &&
                    !readOnlyStatusByState[i.ItemState] && !i.IsQuoted).ToArray();

            // The estimates for all selected items are fetched in one call, keyed by cost estimate
            // id.
            var costEstimates = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId,
                items.Select(i => i.CostEstimateId).ToHashSet());

            foreach (IDirectCostScheduleItem item in items)
            {
                IUpdatableCostEstimate? costEstimate = costEstimates.GetValueOrDefault(item.CostEstimateId);

                // An item whose estimate was not returned is skipped, so it gets no saved copy and
                // no fact.
                if (costEstimate != null)
                {
                    // First copy the estimate to restore later
                    var costEstimateDto = CostEstimateTranslation.ToDto<CostEstimateDto>(costEstimate,
                        item.Id,
                        item.LineNumber.ToString(CultureInfo.InvariantCulture),
                        item.Quantity.GetValueOrDefault(),
                        item.Duration,
                        null);

                    // The copy, including these defines, is built before RemoveAllLines so it
                    // still holds the original lines. A null item quantity was passed on as the
                    // default value, zero.
                    costEstimateDto.ManagedDefines =
                        _managedDefinesDtoDomainService.CreateDefinesListDto(projectId,
                            costEstimate.ManagedDefines);

                    // Keyed by schedule item id, which is how RevertCostEstimateLinesPaste looks
                    // up the estimate to restore for each item.
                    estimatesPerScheduleItem.Add(item.Id, costEstimateDto);

                    // Then remove all lines to clear the estimate
                    costEstimate.RemoveAllLines(projectId);
                    // Raised once per cleared item, after its lines are gone.
                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, item));
                }
            }

            // Only items that were actually cleared appear in the returned map.
            response.RestoreEstimatePerScheduleItem = estimatesPerScheduleItem;

            return response;
        }

        public DirectCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(Guid projectId,
            RevertDirectCostScheduleCostEstimateLinesPasteRequest request)
        {
            // The schedule item ids to restore are taken from the keys of
            // LineIdsToRemovePerScheduleItem.
            var lineIdsToRemove = request.LineIdsToRemovePerScheduleItem.Keys.ToHashSet();
            // No read-only or quoted check is made here, unlike in ClearCostEstimateLines.
            IDirectCostScheduleItem[] items = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork)
                .ItemsById.TryGetMany(lineIdsToRemove).ToArray();

            var costEstimates =
                _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId,
                    items.Select(i => i.CostEstimateId).ToHashSet());

            foreach (IDirectCostScheduleItem item in items)
            {
                IUpdatableCostEstimate? costEstimate =
                    costEstimates.GetValueOrDefault(item.CostEstimateId);
                if (costEstimate != null)
                {
                    // Each item whose estimate was found must have an entry in
                    // RestoreEstimatePerItem; otherwise the dictionary indexer throws
                    // KeyNotFoundException.
                    var estimate = request.RestoreEstimatePerItem[item.Id];

                    // The current lines are removed first so the restored lines replace them
                    // rather than add to them. The mode is then set to the saved one before any
                    // line is inserted.
                    costEstimate.RemoveAllLines(projectId);
                    costEstimate.SetMode(estimate.Mode);
                    // Lines are inserted in ascending LineNumber order and keep their saved ids.
                    // InsertLine runs inside the Select, so the ToArray at the end is what
                    // performs the inserts, once and before the facts are raised.
                    var lines = estimate.Lines.OrderBy(l => l.LineNumber).Select(line =>
                    {
                        var costEstimateLine = new CostEstimateLine(line.Id,
                            line.LineNumber,
                            line.Name,
                            line.Quantity,
                            line.Production,
                            line.Number,
                            line.ResourceId,
                            line.MatrixItemIdentifier,
                            line.Formula,
                            line.IsExcluded,
                            (Color?)line.Highlight,
                            line.IsBold,
                            line.IsUnderlined,
                            line.IsItalics,
                            line.Tags);
                        costEstimate.InsertLine(projectId, costEstimateLine);

                        return costEstimateLine;
                    }).ToArray();

                    // One CostEstimateLinesAdded fact carries every restored line of the item, and
                    // it is followed by the item update fact.
                    DomainFacts.Raise(new CostEstimateLinesAdded(projectId, lines));
                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, item));
                }
            }

            // The response carries no data.
            var response = new DirectCostScheduleItemRevertCostEstimateLinesPasteResponse();

            return response;
        }
    }
}
