/*
 * Converts direct and overhead cost schedule items into reinsert models, and rebuilds schedule
 * items from those models, so an item can be removed and later put back together with its cost
 * estimate. ToReInsertModel reads the item's cost estimate through the matching query service and
 * translates it. It then copies the item's fields and keeps only note links whose notes still
 * exist in the project. FromReInsertModel goes the other way: it stores the carried estimate, or a
 * new empty one, through the matching update service, resolves the effective parent against the
 * target schedule, and adds the item to the schedule. The direct path also runs a domain check and
 * raises a reinserted fact; the overhead path does neither.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    /// <summary>
    /// Provides methods that will support the removal and reinserting of <see cref="IDirectCostScheduleItem"/>'s and <see cref="IOverheadCostScheduleItem"/>'s
    /// </summary>
    public class CostScheduleItemReInsertDomainService : DomainService, ICostScheduleItemReInsertDomainService
    {
        /// <summary>
        /// The direct query and update services serve only the direct overloads, and the overhead
        /// ones serve only the overhead overloads; the note and effective parent services serve
        /// both.
        /// </summary>
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimatesUpdateDomainService _directCostEstimatesUpdateDomainService;
        private readonly IOverheadCostEstimatesUpdateDomainService _overheadCostEstimatesUpdateDomainService;
        private readonly IItemNotesQueryDomainService _itemNotesQueryDomainService;
        
        /// <inheritdoc />
        public CostScheduleItemReInsertDomainService(
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            IDirectCostEstimatesUpdateDomainService directCostEstimatesUpdateDomainService,
            IOverheadCostEstimatesUpdateDomainService overheadCostEstimatesUpdateDomainService,
            IItemNotesQueryDomainService itemNotesQueryDomainService
        )
        {
            // Stores the injected services as given; no argument is checked, so a null service
            // fails only when a method that uses it runs.
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _directCostEstimatesUpdateDomainService = directCostEstimatesUpdateDomainService;
            _overheadCostEstimatesUpdateDomainService = overheadCostEstimatesUpdateDomainService;
            _itemNotesQueryDomainService = itemNotesQueryDomainService;
        }

        /// <inheritdoc />
        public DirectCostScheduleItemReInsertModel ToReInsertModel(Guid projectId, IDirectCostScheduleItem item)
        {
            // The estimate is fetched by the item's CostEstimateId and translated into its
            // reinsert form, so the model carries the estimate itself and not just its id;
            // FromReInsertModel later stores it again and links the new item to it.
            var costEstimate = CostEstimateTranslation
                .ToReinsertModel(_directCostEstimatesQueryDomainService.GetCostEstimate(projectId, item.CostEstimateId));

            // All notes of the project are loaded once and used below to drop note links whose
            // note no longer exists.
            var itemNotes = _itemNotesQueryDomainService.GetAllItemNotes(projectId);

            // Field-by-field copy of the item. DirectCostScheduleAllocations is copied into a new
            // dictionary with the same entries, so a later change to the item's dictionary does
            // not alter the model, and null allocations stay null. LinkedItemNoteIds keeps its
            // order and keeps only ids found among the project notes: links [A, B, C] with notes A
            // and C present give [A, C].
            var reInsertModel = new DirectCostScheduleItemReInsertModel()
            {
                Id = item.Id,
                LineNumber = item.LineNumber,
                ItemNumber = item.ItemNumber,
                Description = item.Description,
                Formula = item.Formula,
                Quantity = item.Quantity,
                ResourceId = item.ResourceId,
                Unit = item.Unit,
                ExcludedFromProject = item.ExcludedFromProject,
                ItemType = item.ItemType,
                ItemState = item.ItemState,
                LockedSellRate = item.LockedSellRate,
                Mode= item.Mode,
                NominationType = item.NominationType ,
                NominationValue = item.NominationValue,
                ProvisionalSum = item.ProvisionalSum,
                CostEstimate = costEstimate,
                ParentId = item.ParentId,
                IsHidden = item.IsHidden,
                ItemWeighting = item.ItemWeighting,
                TotalPercentageAllocated = item.TotalPercentageAllocated,
                DirectCostScheduleAllocations = item.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value),
                EstimateQuantity = item.EstimatedQuantity,
                UserColumnValues = item.UserColumnValues,
                AnticipatedValue = item.AnticipatedValue,
                AnticipatedValueType = item.AnticipatedValueType,
                Highlight = item.Highlight,
                Underline = item.Underline,
                Italics = item.Italics,
                Bold = item.Bold,
                ReceivesOverheadSpread =item.ReceivesOverheadSpread ,
                ReceivesMarginSpread =item.ReceivesMarginSpread ,
                ReceivesPreAdjustmentSpread = item.ReceivesPreAdjustmentSpread,
                ReceivesPostAdjustmentSpread  = item.ReceivesPostAdjustmentSpread ,
                ReceivesRiskAndOpportunites =item.ReceivesRiskAndOpportunitiesSpread ,
                ReceivesHiddenItemSpread = item.ReceivesHiddenItemSpread,
                ZeroSellText = item.ZeroSellText,
                ApplyToItemType = item.ApplyToItemType,
                MarginValue = item.MarginValue,
                MarginType = item.MarginType,
                MatrixItemIdentifier= item.MatrixItemIdentifier,
                DurationType = item.DurationType,
                Duration = item.Duration,
                HasPreceedingPageBreak = item.HasPrecedingPageBreak,
                LinkedItemNoteIds = item.LinkedItemNoteIds.Where(noteId => itemNotes.Any(note => note.Id == noteId)).ToArray()

            };

            // The check receives the project, the source item and the finished model, so it runs
            // only after every field has been copied; the model is returned only once
            // DomainChecks.Check returns.
            DomainChecks.Check(new WhatNeedsToBeReInsertedCheck(projectId, item, reInsertModel));

            return reInsertModel;
        }

        /// <inheritdoc />
        public OverheadCostScheduleItemReInsertModel ToReInsertModel(Guid projectId, IOverheadCostScheduleItem item)
        {
            // Same estimate lookup as the direct overload, but made through the overhead query
            // service.
            var costEstimate = CostEstimateTranslation
                .ToReinsertModel(_overheadCostEstimatesQueryDomainService.GetCostEstimate(projectId, item.CostEstimateId));
            
            // Loaded for the same note link filtering as in the direct overload.
            var itemNotes = _itemNotesQueryDomainService.GetAllItemNotes(projectId);

            // Copies the overhead item's fields. Unlike the direct overload, it carries no
            // nomination, provisional sum, hidden flag, spread flags, matrix identifier or zero
            // sell text, and no domain check runs before the model is returned.
            return new OverheadCostScheduleItemReInsertModel()
            {
                Id = item.Id,
                LineNumber = item.LineNumber,
                ItemNumber = item.ItemNumber,
                Description = item.Description,
                Formula = item.Formula,
                Quantity = item.Quantity,
                ResourceId = item.ResourceId,
                Unit = item.Unit,
                ExcludedFromProject = item.ExcludedFromProject,
                ItemType = item.ItemType,
                ItemState = item.ItemState,
                LockedSellRate = item.LockedSellRate,
                Mode = item.Mode,
                CostEstimate = costEstimate,
                ParentId = item.ParentId,
                ItemWeighting = item.ItemWeighting,
                TotalPercentageAllocated = item.TotalPercentageAllocated,
                DirectCostScheduleAllocations = item.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value),
                UserColumnValues = item.UserColumnValues,
                AnticipatedValue = item.AnticipatedValue,
                AnticipatedValueType = item.AnticipatedValueType,
                Highlight = item.Highlight,
                Underline = item.Underline,
                Italics = item.Italics,
                Bold = item.Bold,
                EstimateQuantity = item.EstimatedQuantity,
                ApplyToItemType = item.ApplyToItemType,
                MarginValue = item.MarginValue,
                MarginType = item.MarginType,
                DurationType = item.DurationType,
                Duration =item.Duration,
                HasPreceedingPageBreak =item.HasPrecedingPageBreak,
                LinkedItemNoteIds = item.LinkedItemNoteIds.Where(noteId => itemNotes.Any(note => note.Id == noteId)).ToArray()
            };
        }

        /// <inheritdoc />
        public IDirectCostScheduleItem FromReInsertModel(Guid projectId, DirectCostSchedule schedule, DirectCostScheduleItemReInsertModel model)
        {
            // A model without an estimate gets a new empty CostEstimate, so the reinserted item
            // still has an estimate id to point to. Otherwise the reinsert form is translated back
            // and cast with as, which gives null if the result is not that entity class.
            var costEstimate = (model.CostEstimate == null ? new Entities.CostEstimateAggregate.CostEstimate() : CostEstimateTranslation.FromReinsertModel(model.CostEstimate) as Entities.CostEstimateAggregate.CostEstimate);

            // The fact and the store call are skipped only when the cast above gave null; a new
            // empty estimate is still announced and stored.
            if (costEstimate != null)
            {
                // The lines fact is raised before the estimate is stored, and it carries an array
                // snapshot of the estimate's current lines.
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, costEstimate.Lines.ToArray()));

                // Stores the estimate through the direct update service; its Id is then passed to
                // AddItem below as costEstimateId.
                _directCostEstimatesUpdateDomainService.AddCostEstimate(projectId, costEstimate);
            }

            // Resolves the effective parent from the model's ParentId against the items currently
            // in the target schedule. This runs before AddItem, so the item being reinserted is
            // not yet among them.
            var effectiveParentId = _effectiveParentQueryDomainService.GetId<IDirectCostScheduleItem>(model.ParentId, schedule.ItemsById);

            // Notes are reloaded here rather than trusted from the model, so links are checked
            // against the notes that exist at reinsert time.
            var itemNotes = _itemNotesQueryDomainService.GetAllItemNotes(projectId);

            // The schedule builds and attaches the item under the model's own Id, so the item
            // comes back with its old id. Both the stored ParentId and the resolved effective
            // parent are passed.
            var domainItem = schedule.AddItem(
                id: model.Id,
                lineNumber: model.LineNumber,
                itemNumber: model.ItemNumber,
                description: model.Description,
                formula: model.Formula,
                quantity: model.Quantity,
                resourceId: model.ResourceId,
                unit: model.Unit,
                excludedFromProject: model.ExcludedFromProject,
                itemType: model.ItemType,
                itemState: model.ItemState,
                lockedSellRate: model.LockedSellRate,
                costEstimateId: costEstimate.Id,
                parentId: model.ParentId,
                effectiveParentId: effectiveParentId,
                provisionalSum:model.ProvisionalSum,
                nominationType:model.NominationType,
                nominationValue:model.NominationValue,
                itemWeighting: model.ItemWeighting,
                totalPercentageAllocated: model.TotalPercentageAllocated,
                directAllocations: model.DirectCostScheduleAllocations,
                matrixItemIdentifier: model.MatrixItemIdentifier,
                estimatedQuantity: model.EstimateQuantity,
                userColumnValues : model.UserColumnValues ,
                anticipatedValue: model.AnticipatedValue,
                anticipatedValueType : model.AnticipatedValueType ,
                highlight: model.Highlight ,
                underline : model.Underline ,
                italics: model.Italics,
                bold : model.Bold ,
                isHidden : model.IsHidden ,
                receivingOverhead :model.ReceivesOverheadSpread ,
                receivingMargin :model.ReceivesMarginSpread ,
                receivingPreAdjustment :model.ReceivesPreAdjustmentSpread ,
                receivingPostAdjustment :model.ReceivesPostAdjustmentSpread ,
                receivingRiskAndOpportunities:model.ReceivesRiskAndOpportunites ,
                receivingHiddenItem :model.ReceivesHiddenItemSpread ,
                applyToItemType:  model.ApplyToItemType,
                marginType:model.MarginType ,
                marginValue: model.MarginValue,
                durationType : model.DurationType,
                duration : model.Duration,
                linkedItemNoteIds: model.LinkedItemNoteIds.Where(id => itemNotes.Any(note => note.Id == id)).ToArray(),
                hasPrecedingPageBreak : model.HasPreceedingPageBreak);


            // Announces the reinsertion with both the model and the new item, after the item is
            // already in the schedule.
            DomainFacts.Raise(new DirectCostScheduleItemReInserted(
                projectId: projectId,
                directCostScheduleItemReInsertModel: model,
                directCostScheduleItem: domainItem));

            return domainItem;
        }

        /// <inheritdoc />
        public IOverheadCostScheduleItem FromReInsertModel(Guid projectId, OverheadCostSchedule schedule, OverheadCostScheduleItemReInsertModel model)
        {
            // Same estimate handling as the direct overload: a missing estimate becomes a new
            // empty one, and a cast that gives null skips the fact and the store.
            var costEstimate = (model.CostEstimate == null ? new Entities.CostEstimateAggregate.CostEstimate() : CostEstimateTranslation.FromReinsertModel(model.CostEstimate) as Entities.CostEstimateAggregate.CostEstimate);

            if (costEstimate != null)
            {
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, costEstimate.Lines.ToArray()));

                // Overhead estimates are stored through the overhead update service instead of the
                // direct one.
                _overheadCostEstimatesUpdateDomainService.AddCostEstimate(projectId, costEstimate);
            }

            // The effective parent is resolved among the overhead schedule's items, typed as
            // IOverheadCostScheduleItem.
            var effectiveParentId = _effectiveParentQueryDomainService.GetId<IOverheadCostScheduleItem>(model.ParentId, schedule.ItemsById);

            // Current project notes, used for the same link filtering as in the direct overload.
            var itemNotes = _itemNotesQueryDomainService.GetAllItemNotes(projectId);

            // The added item is returned directly, and unlike the direct overload no reinserted
            // fact is raised. AnticipatedRate and AnticipatedTotal are passed from the model here,
            // alongside AnticipatedValue.
            return schedule.AddItem(
                id: model.Id,
                lineNumber: model.LineNumber,
                itemNumber: model.ItemNumber,
                description: model.Description,
                formula: model.Formula,
                quantity: model.Quantity,
                resourceId: model.ResourceId,
                unit: model.Unit,
                excludedFromProject: model.ExcludedFromProject,
                itemType: model.ItemType,
                itemState: model.ItemState,
                lockedSellRate: model.LockedSellRate,
                costEstimateId: costEstimate.Id,
                itemWeighting: model.ItemWeighting,
                totalPercentageAllocated: model.TotalPercentageAllocated,
                directAllocations: model.DirectCostScheduleAllocations,
                parentId: model.ParentId,
                effectiveParentId: effectiveParentId,
                estimatedQuantity: model.EstimateQuantity,
                userColumnValues: model.UserColumnValues,
                anticipatedValue: model.AnticipatedValue,
                anticipatedRate:model.AnticipatedRate ,
                anticipatedTotal:model.AnticipatedTotal ,
                anticipatedValueType: model.AnticipatedValueType,
                highlight :model.Highlight , 
                underline : model.Underline , 
                italics:model.Italics , 
                bold: model.Bold , 
                applyToItemType:model.ApplyToItemType , 
                marginType:model.MarginType , 
                marginValue:model.MarginValue , 
                durationType:model.DurationType , 
                duration:model.Duration ,
                linkedItemNoteIds: model.LinkedItemNoteIds.Where(id => itemNotes.Any(note => note.Id == id)).ToArray() ,
                hasPreceedingPageBreak: (model.HasPreceedingPageBreak)
                );
           
        }
    }
}
