/*
 * Specializes the shared cost schedule item for overhead cost schedules. The base type holds the
 * item's data and change logic, and this class supplies the schedule type and works out the item's
 * mode from its formula and quantity. It also answers each change hook of the base by raising an
 * overhead-specific domain fact through DomainFacts. Most hooks hand over the project id, the item
 * itself and the value from before the change, so that handlers can compare old and new state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate
{
    #region Data
    [ProtoContract(Surrogate = typeof(OverheadCostScheduleItemSurrogate))]
    public class OverheadCostScheduleItem : CostScheduleItem, IOverheadCostScheduleItem
    {
        public OverheadCostScheduleItem() { }

        /// <summary>
        /// Starts a new item at a given line number, tied to a cost estimate; every other field
        /// keeps the base's defaults.
        /// </summary>
        public OverheadCostScheduleItem(int lineNumber, Guid costEstimateId) : base(lineNumber)
        {
            CostEstimateId = costEstimateId;
        }

        /// <summary>
        /// Used for JSON deserialization, and takes no line number. Its parameter order differs
        /// from the base call: the base takes the anticipated values before the formatting and puts
        /// duration type, note ids and duration after isQuoted. Callers must therefore follow this
        /// signature, not the base's.
        /// </summary>
        [JsonConstructor]
        public OverheadCostScheduleItem(string itemNumber, string description, string formula, decimal? quantity, Guid? resourceId, string unit, bool excludedFromProject, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate, Guid costEstimateId, CostScheduleItemWeighting itemWeighting, decimal? totalPercentageAllocated, IDictionary<Guid, decimal?> directCostScheduleAllocations, Guid parentId, Guid effectiveParentId, decimal? estimatedQuantity, Dictionary<Guid, string> userColumnValues, DurationPeriodLength durationType, decimal? duration, Guid[] linkedItemNoteIds, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType, System.Windows.Media.Color? highlight = null, bool underline = false, bool italics = false, bool bold = false, ApplyMarginToItemType applyToItemType = ApplyMarginToItemType.Project, MarginType marginType = MarginType.ExtraMargin, decimal marginValue = 0, bool isQuoted = false, bool hasPrecedingPageBreak = false)
         : base(itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType, itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated, directCostScheduleAllocations, parentId, effectiveParentId, estimatedQuantity, userColumnValues, anticipatedValue, anticipatedValueType, highlight, underline, italics, bold, applyToItemType, marginType, marginValue, isQuoted, durationType, linkedItemNoteIds, duration, hasPrecedingPageBreak)
        { }

        /// <summary>
        /// Rebuilds an item with a known id and line number, for code in this assembly or derived
        /// types. Its order differs again from the JSON constructor, with durationType and duration
        /// coming before estimatedQuantity and userColumnValues.
        /// </summary>
        protected internal OverheadCostScheduleItem(Guid id, int lineNumber, string itemNumber, string description, string formula, decimal? quantity, Guid? resourceId, string unit, bool excludedFromProject, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate, Guid costEstimateId, CostScheduleItemWeighting itemWeighting, decimal? totalPercentageAllocated, IDictionary<Guid, decimal?> directCostScheduleAllocations, Guid parentId, Guid effectiveParentId, DurationPeriodLength durationType, decimal? duration, decimal? estimatedQuantity, Dictionary<Guid, string> userColumnValues, Guid[] linkedItemNoteIds, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType, System.Windows.Media.Color? highlight = null, bool underline = false, bool italics = false, bool bold = false, ApplyMarginToItemType applyToItemType = ApplyMarginToItemType.Project, MarginType marginType = MarginType.ExtraMargin, decimal marginValue = 0, bool isQuoted = false, bool hasPrecedingPageBreak = false)
         : base(lineNumber, itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType, itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated, directCostScheduleAllocations, parentId, effectiveParentId, estimatedQuantity, userColumnValues, anticipatedValue, anticipatedValueType, highlight, underline, italics, bold, applyToItemType, marginType, marginValue, isQuoted, durationType, linkedItemNoteIds, duration, hasPrecedingPageBreak)
        {
            // Set after the base constructor runs, because the base overload used here takes no
            // id.
            Id = id;
        }


        /// <summary>
        /// Computed from other fields on each read, so it is kept out of JSON.
        /// </summary>
        [JsonIgnore]
        public override CostScheduleItemMode Mode
        {
            get
            {

                // The checks run in order, so a formula wins over any quantity. Without a formula,
                // a null or zero quantity means TextOnly and anything else means Standard. For
                // example, quantity 0 gives TextOnly and quantity 2.5 gives Standard, but an item
                // with a formula is in Formula mode even when its quantity is 0.
                if (Formula.IsNotNullOrWhiteSpace()) { return CostScheduleItemMode.Formula; }
                if (Quantity == null || Quantity == 0) { return CostScheduleItemMode.TextOnly; }
                return CostScheduleItemMode.Standard;
            }
        }
        /// <summary>
        /// Tells the base which calculated schedule this item belongs to, so shared calculation
        /// code can tell overhead items from other schedule items.
        /// </summary>
        protected override ScheduledCalculationType ScheduleType => ScheduledCalculationType.OverheadCostSchedule;
        #endregion

        #region Fact Raising


        /// <summary>
        /// Each override in this region is a hook the base calls after a value changes. It raises
        /// the matching overhead fact with the project id, this item and the previous item number.
        /// </summary>
        protected override void RaiseItemNumberChangedFact(Guid projectId, string previousItemNumber)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemNumberChanged(projectId, this, previousItemNumber));
        }

        protected override void RaiseLineNumberChangedFact(Guid projectId, int previousLineNumber)
        {
            // The previous line number goes with the item so handlers can tell where it moved
            // from.
            DomainFacts.Raise(new OverheadCostScheduleLineNumberChanged(projectId, this, previousLineNumber));
        }

        protected override void RaiseDescriptionChangedFact(Guid projectId, string previousDescription)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemDescriptionChanged(projectId, this, previousDescription));
        }

        protected override void RaiseResourceChangedFact(Guid projectId, Guid? previousResourceId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemResourceChanged(projectId, this, previousResourceId));
        }

        /// <summary>
        /// The previous cost estimate id is nullable, so a null here means the item had no estimate
        /// before the change.
        /// </summary>
        protected override void RaiseCostEstimateChangedFact(Guid projectId, Guid? previousCostEstimateId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateChanged(projectId, this, previousCostEstimateId));
        }

        protected override void RaiseUnitChangedFact(Guid projectId, string previousUnit)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemUnitChanged(projectId, this, previousUnit));
        }

        protected override void RaiseExcludedFromProjectChangedFact(Guid projectId, bool previouslyExcluded)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemExcludeFromProjectChanged(projectId, this, previouslyExcluded));
        }
        /// <summary>
        /// The effective parent and the stored parent have separate hooks and facts, so a change to
        /// one does not raise the other's fact here.
        /// </summary>
        protected override void RaiseEffectiveParentIdChangedFact(Guid projectId, Guid previousEffectiveParentId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemEffectiveParentIdChanged(projectId, this, previousEffectiveParentId));
        }

        protected override void RaiseParentIdChangedFact(Guid projectId, Guid previousParentId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemParentIdChanged(projectId, this, previousParentId));
        }
        /// <summary>
        /// isSummation defaults to false and is passed through unchanged, so the fact can mark
        /// formula changes the base flags as summations.
        /// </summary>
        protected override void RaiseFormulaChangedFact(Guid projectId, string previousFormula, bool isSummation = false)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemFormulaChanged(projectId, this, previousFormula, isSummation));
        }

        /// <summary>
        /// The base also supplies whether ineligible cost estimate lines exist, and the fact
        /// carries that flag along with the previous quantity.
        /// </summary>
        protected override void RaiseQuantityChangedFact(Guid projectId, decimal? previousQuantity, bool ineligibleCostEstimateLinesExist)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemQuantityChanged(projectId, this, previousQuantity, ineligibleCostEstimateLinesExist));
        }
        /// <summary>
        /// Unlike most hooks, this passes only the item's Id and the new eligibility flag, not the
        /// item or a previous value.
        /// </summary>
        protected override void RaiseEligibleForProRataChangedFact(Guid projectId, bool isEligibleForProRata)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemIsEligibleForProrataChanged(projectId, Id, isEligibleForProRata));
        }

        protected override void RaiseEstimatedQuantityChangedFact(Guid projectId, decimal? previousEstimatedQuantity)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemEstimatedQuantityChanged(projectId, this, previousEstimatedQuantity));
        }

        /// <summary>
        /// Passes the anticipated value and type it is handed, rather than a previous-value
        /// argument as most hooks do.
        /// </summary>
        protected override void RaiseAnticipatedValueChangedFact(Guid projectId, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemAnticipatedValuesChanged(projectId, this, anticipatedValue, anticipatedValueType));
        }

        protected override void RaiseItemTypeChangedFact(Guid projectId, CostScheduleItemType previousItemType)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemItemTypeChanged(projectId, this, previousItemType));
        }

        protected override void RaiseItemStateChangedFact(Guid projectId, CostScheduleItemState previousItemState)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemItemStateChanged(projectId, this, previousItemState));
        }

        protected override void RaiseDurationChangedFact(Guid projectId, decimal? previousDuration)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemDurationChanged(projectId, this, previousDuration));
        }

        protected override void RaiseDurationTypeChangedFact(Guid projectId, DurationPeriodLength previousDurationType)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemDurationTypeChanged(projectId, this, previousDurationType));
        }

        protected override void RaiseIsQuotedChangedFact(Guid projectId, bool previousIsQuoted)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemIsQuotedChanged(projectId, this, previousIsQuoted));
        }

        protected override void RaiseHighlightChangedFact(Guid projectId, System.Windows.Media.Color? previousHighlight)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemHighlightChanged(projectId, this, previousHighlight));
        }

        protected override void RaiseUnderlineChangedFact(Guid projectId, bool previousUnderline)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemUnderlineChanged(projectId, this, previousUnderline));
        }

        protected override void RaiseItalicsChangedFact(Guid projectId, bool previousItalics)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemItalicsChanged(projectId, this, previousItalics));
        }

        protected override void RaiseBoldChangedFact(Guid projectId, bool previousBold)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemBoldChanged(projectId, this, previousBold));
        }

        /// <summary>
        /// Carries only the item, with no previous value, so handlers read the current page-break
        /// state from it.
        /// </summary>
        protected override void RaiseHasPrecedingPageBreakChangedFact(Guid projectId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemHasPreceedingPageBreakChanged(projectId, this));
        }

        /// <summary>
        /// The reset fact has no previous value either; it names only the project and the item.
        /// </summary>
        protected override void RaiseCostEstimateResetFact(Guid projectId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateReset(projectId, this));
        }

        protected override void RaiseItemWeightingChangedFact(Guid projectId, CostScheduleItemWeighting previousItemWeighting)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemItemWeightingChanged(projectId, this, previousItemWeighting));
        }

        /// <summary>
        /// Carries the previous total percentage, which may be null.
        /// </summary>
        protected override void RaiseTotalPercentageAllocatedFact(Guid projectId, decimal? previousTotalPercentageAllocated)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemTotalPercentageAllocatedChanged(projectId, this, previousTotalPercentageAllocated));
        }

        protected override void RaiseSpecificApplyMarginToItemTypeChangedChangedFact(Guid projectId, ApplyMarginToItemType previousApplyToMarginType)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemSpecificApplyMarginItemTypeChanged(projectId, this, previousApplyToMarginType));
        }

        protected override void RaiseSpecificMarginTypeChangedChangedFact(Guid projectId, MarginType previousMarginType)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemSpecificMarginTypeChanged(projectId, this, previousMarginType));
        }

        protected override void RaiseSpecificMarginValueChangedChangedFact(Guid projectId, decimal previousMarginValue)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemSpecificMarginValueChanged(projectId, this, previousMarginValue));
        }

        /// <summary>
        /// Names the direct item whose allocation changed along with the previous percentage,
        /// because one overhead item can hold allocations to several direct items.
        /// </summary>
        protected override void RaiseDirectPercentageAllocatedChangedFact(Guid projectId, Guid allocatedToDirectItemId, decimal? previousPercentageAllocated)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemDirectPercentageAllocatedChanged(projectId, this, allocatedToDirectItemId, previousPercentageAllocated));
        }

        /// <summary>
        /// The user column id goes with the previous value, since an item keeps one value per
        /// column in its dictionary.
        /// </summary>
        protected override void RaiseUserColumnValueChangedFact(Guid projectId, Guid userColumnId, string previousUserColumnValue)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemUserColumnValueChanged(projectId, this, userColumnId, previousUserColumnValue));
        }

        /// <summary>
        /// Carries the direct item now allocated to, with no previous target.
        /// </summary>
        protected override void RaiseDirectlyAllocatedToChangedFact(Guid projectId, Guid allocatedToDirectItemId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemDirectAllocatedToChanged(projectId, this, allocatedToDirectItemId));
        }

        /// <summary>
        /// Passes the item id argument instead of this item, so the fact names the item only by the
        /// id the caller supplies, together with the note id.
        /// </summary>
        protected override void RaiseItemNoteLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemNoteLinkedFact(projectId, itemId, itemNoteId));
        }

        /// <summary>
        /// Mirrors the linked hook: the project id, item id and note id, with no item reference.
        /// </summary>
        protected override void RaiseItemNoteUnLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId)
        {
            DomainFacts.Raise(new OverheadCostScheduleItemNoteUnLinkedFact(projectId, itemId, itemNoteId));
        }


        #endregion


    }

}
