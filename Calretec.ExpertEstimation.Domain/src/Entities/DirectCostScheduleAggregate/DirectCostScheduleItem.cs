/*
 * Represents one line of a direct cost schedule. It adds a provisional sum, a nomination with its
 * spread flags, a matrix item identifier and a hidden flag to the shared cost schedule item. Mode
 * is worked out from Formula, ProvisionalSum and Quantity, and it decides which setters take
 * effect and which ones throw. The public setters here first compare the new value with the
 * current one, then change state, then raise a direct-schedule domain fact followed by
 * ShardChanged. The Raise overrides turn base-class change hooks into direct-schedule fact types.
 * SetProvisionalSum fills a previous-state DTO that RestoreProvisionalSumFromPreservedState later
 * replays.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Media;
    using Enums;
    using Exceptions;
    using Extensions;
    using Interfaces;
    using Calretec.ExpertEstimation.Interfaces.ItemNotes;
    using Newtonsoft.Json;
    using Calretec.ExpertEstimation.Domain.Surrogates;
    using Calretec.ExpertEstimation.WebServices.CostSchedule;
    using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
    using ProtoBuf;
    using Validation;
    using CostSchedule;
    using Domain.Facts;
    using Domain.Facts.CostSchedule.Direct;
    using Domain.Facts.DirectCostSchedule;
    using Domain.Interfaces;
    using Domain.Properties;
    using Calretec.ExpertEstimation.Dtos.Matrices;
    using Calretec.ExpertEstimation.WebServices.Shared;
    using Validator = Validation.Validator;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// protobuf-net serialises this type through DirectCostScheduleItemSurrogate instead of reading
    /// its members directly.
    /// </summary>
    [ProtoContract(Surrogate = typeof(DirectCostScheduleItemSurrogate))]
    public class DirectCostScheduleItem : CostScheduleItem, IDirectCostScheduleItem
    {
        /// <summary>
        /// The six Receives*Spread flags keep the bool default of false here, whereas the other
        /// constructors default them to true.
        /// </summary>
        public DirectCostScheduleItem()
        { }

        /// <summary>
        /// Builds a new line in a cost estimate, and every spread flag starts on. The base
        /// constructor receives the line number and sets up any shared fields.
        /// </summary>
        public DirectCostScheduleItem(int lineNumber, Guid costEstimateId) : base(lineNumber)
        {
            ReceivesOverheadSpread = true;
            ReceivesMarginSpread = true;
            ReceivesPreAdjustmentSpread = true;
            ReceivesPostAdjustmentSpread = true;
            ReceivesRiskAndOpportunitiesSpread = true;
            ReceivesHiddenItemSpread = true;
            CostEstimateId = costEstimateId;
        }

        /// <summary>
        /// Json.NET uses this constructor when it deserialises. It takes no Id or line number, so
        /// those come from the base constructor or from later population. Shared fields go to the
        /// base, and the direct-only fields are assigned in the body. Here zeroSellText comes
        /// before isHidden, which is the reverse of the protected constructor below, so check
        /// positional calls against the right signature.
        /// </summary>
        [JsonConstructor]
        public DirectCostScheduleItem(string itemNumber, string description, string formula,
            decimal? quantity, Guid? resourceId, string unit, bool excludedFromProject,
            CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate,
            Guid costEstimateId,
            Guid parentId, Guid effectiveParentId, decimal? provisionalSum, NominationType nominationType,
            decimal nominationValue, MatrixItemIdentifier matrixItemIdentifier,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            IDictionary<Guid, decimal?> directCostScheduleAllocations, decimal? estimatedQuantity, Dictionary<Guid, string> userColumnValues, DurationPeriodLength durationType,
            decimal? duration, Guid[] linkedItemNoteIds, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType, Color? highlight = null, bool underline = false, bool italics = false, bool bold = false, string zeroSellText = null, bool isHidden = false, bool receivesOverheadSpread = true, bool receivesMarginSpread = true, bool receivesPreAdjustmentSpread = true, bool receivesPostAdjustmentSpread = true, bool receivesRiskAndOpportunitiesSpread = true, bool receivesHiddenItemSpread = true, ApplyMarginToItemType applyToItemType = ApplyMarginToItemType.Project, MarginType marginType = MarginType.ExtraMargin, decimal marginValue = 0, bool isQuoted = false, bool hasPrecedingPageBreak = false)
            : base(itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType,
                itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated, directCostScheduleAllocations, parentId, effectiveParentId, estimatedQuantity, userColumnValues, anticipatedValue,
                anticipatedValueType, highlight, underline, italics, bold, applyToItemType, marginType, marginValue, isQuoted, durationType, linkedItemNoteIds, duration, hasPrecedingPageBreak)
        {
            ProvisionalSum = provisionalSum;
            NominationType = nominationType;
            NominationValue = nominationValue;
            MatrixItemIdentifier = matrixItemIdentifier;
            IsHidden = isHidden;
            ZeroSellText = zeroSellText;
            ReceivesOverheadSpread = receivesOverheadSpread;
            ReceivesMarginSpread = receivesMarginSpread;
            ReceivesPreAdjustmentSpread = receivesPreAdjustmentSpread;
            ReceivesPostAdjustmentSpread = receivesPostAdjustmentSpread;
            ReceivesRiskAndOpportunitiesSpread = receivesRiskAndOpportunitiesSpread;
            ReceivesHiddenItemSpread = receivesHiddenItemSpread;
        }

        /// <summary>
        /// Rebuilds an item whose Id and line number are already known. The Id is assigned after
        /// the base constructor runs, so it overrides whatever the base set.
        /// </summary>
        protected internal DirectCostScheduleItem(Guid id, int lineNumber, string itemNumber, string description, string formula,
            decimal? quantity, Guid? resourceId, string unit, bool excludedFromProject,
            CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate,
            Guid costEstimateId,
            Guid parentId, Guid effectiveParentId, decimal? provisionalSum, NominationType nominationType,
            decimal nominationValue, MatrixItemIdentifier matrixItemIdentifier,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            IDictionary<Guid, decimal?> directCostScheduleAllocations, decimal? estimatedQuantity, Dictionary<Guid, string> userColumnValues, DurationPeriodLength durationType,
            decimal? duration, Guid[] linkedItemNoteIds, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType, Color? highlight = null, bool underline = false, bool italics = false, bool bold = false, bool isHidden = false,
            string zeroSellText = null, bool receivesOverheadSpread = true, bool receivesMarginSpread = true, bool receivesPreAdjustmentSpread = true, bool receivesPostAdjustmentSpread = true, bool receivesRiskAndOpportunitiesSpread = true, bool receivesHiddenItemSpread = true, ApplyMarginToItemType applyToItemType = ApplyMarginToItemType.Project, MarginType marginType = MarginType.ExtraMargin, decimal marginValue = 0, bool isQuoted = false, bool hasPrecedingPageBreak = false)
            : base(lineNumber, itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType,
                itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated, directCostScheduleAllocations, parentId, effectiveParentId, estimatedQuantity, userColumnValues, anticipatedValue,
                anticipatedValueType, highlight, underline, italics, bold, applyToItemType, marginType, marginValue, isQuoted, durationType, linkedItemNoteIds, duration, hasPrecedingPageBreak)
        {
            Id = id;
            ProvisionalSum = provisionalSum;
            NominationType = nominationType;
            NominationValue = nominationValue;
            MatrixItemIdentifier = matrixItemIdentifier;
            IsHidden = isHidden;
            ZeroSellText = zeroSellText;
            ReceivesOverheadSpread = receivesOverheadSpread;
            ReceivesMarginSpread = receivesMarginSpread;
            ReceivesPreAdjustmentSpread = receivesPreAdjustmentSpread;
            ReceivesPostAdjustmentSpread = receivesPostAdjustmentSpread;
            ReceivesRiskAndOpportunitiesSpread = receivesRiskAndOpportunitiesSpread;
            ReceivesHiddenItemSpread = receivesHiddenItemSpread;
        }

        /// <summary>
        /// Tells base-class logic that calculations for this item belong to the direct cost
        /// schedule.
        /// </summary>
        protected override ScheduledCalculationType ScheduleType => ScheduledCalculationType.DirectCostSchedule;

        /// <summary>
        /// Its setter is private, so after construction it can change only through SetIsHidden,
        /// which enforces the type and mode rules.
        /// </summary>
        [JsonProperty(PropertyName = "IH")]
        public bool IsHidden { get; private set; }

        [JsonProperty(PropertyName = "MIID")]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        /// <summary>
        /// Null means the line has no provisional sum. SetProvisionalSum turns a requested zero
        /// into null, so a stored value is never zero when set through that method.
        /// </summary>
        [JsonProperty(PropertyName = "PS")]
        public decimal? ProvisionalSum { get; private set; }

        /// <summary>
        /// A provisional sum pulls the line into calculations even when the base rules would leave
        /// it out.
        /// </summary>
        public override bool IsIncludedInCalculations(bool ignoreItemState) {
            return base.IsIncludedInCalculations(ignoreItemState) || ProvisionalSum.HasValue;
        }

        /// <summary>
        /// Uses the same rule as IsIncludedInCalculations: having a provisional sum is enough on
        /// its own to count as included.
        /// </summary>
        public override bool IsIncluded => base.IsIncluded || ProvisionalSum.HasValue;

        /// <summary>
        /// Only SetMatrixItemIdentifier calls this, after it has stored the new identifier, so the
        /// fact carries both the item in its new state and the replaced identifier.
        /// </summary>
        private void RaiseMatrixItemChangedFact(Guid projectId, MatrixItemIdentifier previousValue) {
            DomainFacts.Raise(new DirectCostScheduleItemMatrixItemChanged(projectId, this, previousValue));
        }

        /// <summary>
        /// Overrides a base hook and wraps this item and the replaced value in a direct-schedule
        /// fact. The overrides below follow the same pattern unless noted.
        /// </summary>
        protected override void RaiseItemNumberChangedFact(Guid projectId, string previousItemNumber) {
            DomainFacts.Raise(new DirectCostScheduleItemNumberChanged(projectId, this, previousItemNumber));
        }

        protected override void RaiseDescriptionChangedFact(Guid projectId, string previousDescription) {
            DomainFacts.Raise(new DirectCostScheduleItemDescriptionChanged(projectId, this, previousDescription));
        }

        protected override void RaiseResourceChangedFact(Guid projectId, Guid? previousResourceId) {
            DomainFacts.Raise(new DirectCostScheduleItemResourceChanged(projectId, this, previousResourceId));
        }

        protected override void RaiseCostEstimateChangedFact(Guid projectId, Guid? previousCostEstimateId) {
            DomainFacts.Raise(new DirectCostScheduleItemCostEstimateChanged(projectId, this, previousCostEstimateId));
        }

        protected override void RaiseUnitChangedFact(Guid projectId, string previousUnit) {
            DomainFacts.Raise(new DirectCostScheduleItemUnitChanged(projectId, this, previousUnit));
        }

        protected override void RaiseExcludedFromProjectChangedFact(Guid projectId, bool previouslyExcluded) {
            DomainFacts.Raise(new DirectCostScheduleItemExcludeFromProjectChanged(projectId, this, previouslyExcluded));
        }

        protected override void RaiseLineNumberChangedFact(Guid projectId, int previousLineNumber) {
            DomainFacts.Raise(new DirectCostScheduleLineNumberChanged(projectId, this, previousLineNumber));
        }

        protected override void RaiseEffectiveParentIdChangedFact(Guid projectId, Guid previousEffectiveParentId) {
            DomainFacts.Raise(new DirectCostScheduleItemEffectiveParentIdChanged(projectId, this, previousEffectiveParentId));
        }

        protected override void RaiseParentIdChangedFact(Guid projectId, Guid previousParentId) {
            DomainFacts.Raise(new DirectCostScheduleItemParentIdChanged(projectId, this, previousParentId));
        }

        /// <summary>
        /// isSummation is passed through, so subscribers can tell a summation formula from a
        /// contributing one.
        /// </summary>
        protected override void RaiseFormulaChangedFact(Guid projectId, string previousFormula, bool isSummation = false) {
            DomainFacts.Raise(new DirectCostScheduleItemFormulaChanged(projectId, this, previousFormula, isSummation));
        }

        protected override void RaiseQuantityChangedFact(Guid projectId, decimal? previousQuantity, bool ineligibleCostEstimateLinesExist) {
            DomainFacts.Raise(new DirectCostScheduleItemQuantityChanged(projectId, this, previousQuantity, ineligibleCostEstimateLinesExist));
        }

        /// <summary>
        /// Unlike its neighbours, this fact carries only the item Id and the new eligibility flag,
        /// not the item or a previous value.
        /// </summary>
        protected override void RaiseEligibleForProRataChangedFact(Guid projectId, bool isEligibleForProRata) {
            DomainFacts.Raise(new DirectCostScheduleItemIsEligibleForProrataChanged(projectId, Id, isEligibleForProRata));
        }

        protected override void RaiseEstimatedQuantityChangedFact(Guid projectId, decimal? previousEstimatedQuantity) {
            DomainFacts.Raise(new DirectCostScheduleItemEstimatedQuantityChanged(projectId, this, previousEstimatedQuantity));
        }

        /// <summary>
        /// Carries the anticipated value and type exactly as the base hook supplies them, not a
        /// captured previous pair.
        /// </summary>
        protected override void RaiseAnticipatedValueChangedFact(Guid projectId, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType) {
            DomainFacts.Raise(new DirectCostScheduleItemAnticipatedValuesChanged(projectId, this, anticipatedValue, anticipatedValueType));
        }

        protected override void RaiseItemTypeChangedFact(Guid projectId, CostScheduleItemType previousItemType) {
            DomainFacts.Raise(new DirectCostScheduleItemItemTypeChanged(projectId, this, previousItemType));
        }

        protected override void RaiseItemStateChangedFact(Guid projectId, CostScheduleItemState previousItemState) {
            DomainFacts.Raise(new DirectCostScheduleItemItemStateChanged(projectId, this, previousItemState));
        }

        protected override void RaiseDurationChangedFact(Guid projectId, decimal? previousDuration) {
            DomainFacts.Raise(new DirectCostScheduleItemDurationChanged(projectId, this, previousDuration));
        }

        protected override void RaiseDurationTypeChangedFact(Guid projectId, DurationPeriodLength previousDurationType) {
            DomainFacts.Raise(new DirectCostScheduleItemDurationTypeChanged(projectId, this, previousDurationType));
        }

        protected override void RaiseIsQuotedChangedFact(Guid projectId, bool previousIsQuoted) {
            DomainFacts.Raise(new DirectCostScheduleItemIsQuotedChanged(projectId, this, previousIsQuoted));
        }

        protected override void RaiseHighlightChangedFact(Guid projectId, Color? previousHighlight) {
            DomainFacts.Raise(new DirectCostScheduleItemHighlightChanged(projectId, this, previousHighlight));
        }

        protected override void RaiseUnderlineChangedFact(Guid projectId, bool previousUnderline) {
            DomainFacts.Raise(new DirectCostScheduleItemUnderlineChanged(projectId, this, previousUnderline));
        }

        protected override void RaiseItalicsChangedFact(Guid projectId, bool previousItalics) {
            DomainFacts.Raise(new DirectCostScheduleItemItalicsChanged(projectId, this, previousItalics));
        }

        protected override void RaiseBoldChangedFact(Guid projectId, bool previousBold) {
            DomainFacts.Raise(new DirectCostScheduleItemBoldChanged(projectId, this, previousBold));
        }

        /// <summary>
        /// No previous value is carried; the fact holds only the project and the item.
        /// </summary>
        protected override void RaiseHasPrecedingPageBreakChangedFact(Guid projectId) {
            DomainFacts.Raise(new DirectCostScheduleItemHasPreceedingPageBreakChanged(projectId, this));
        }

        /// <summary>
        /// A reset carries no previous value, only the project and the item.
        /// </summary>
        protected override void RaiseCostEstimateResetFact(Guid projectId) {
            DomainFacts.Raise(new DirectCostScheduleItemCostEstimateReset(projectId, this));
        }

        protected override void RaiseItemWeightingChangedFact(Guid projectId, CostScheduleItemWeighting previousItemWeighting) {
            DomainFacts.Raise(new DirectCostScheduleItemItemWeightingChanged(projectId, this, previousItemWeighting));
        }

        protected override void RaiseTotalPercentageAllocatedFact(Guid projectId, decimal? previousTotalPercentageAllocated) {
            DomainFacts.Raise(new DirectCostScheduleItemTotalPercentageAllocatedChanged(projectId, this, previousTotalPercentageAllocated));
        }

        protected override void RaiseSpecificApplyMarginToItemTypeChangedChangedFact(Guid projectId, ApplyMarginToItemType previousApplyToMarginType) {
            DomainFacts.Raise(new DirectCostScheduleItemSpecificApplyMarginItemTypeChanged(projectId, this, previousApplyToMarginType));
        }

        protected override void RaiseSpecificMarginTypeChangedChangedFact(Guid projectId, MarginType previousMarginType) {
            DomainFacts.Raise(new DirectCostScheduleItemSpecificMarginTypeChanged(projectId, this, previousMarginType));
        }

        protected override void RaiseSpecificMarginValueChangedChangedFact(Guid projectId, decimal previousMarginValue) {
            DomainFacts.Raise(new DirectCostScheduleItemSpecificMarginValueChanged(projectId, this, previousMarginValue));
        }

        /// <summary>
        /// Also identifies which direct item the percentage applies to, because one item can hold
        /// allocations to several direct items.
        /// </summary>
        protected override void RaiseDirectPercentageAllocatedChangedFact(Guid projectId, Guid allocatedToDirectItemId, decimal? previousPercentageAllocated) {
            DomainFacts.Raise(new DirectCostScheduleItemDirectPercentageAllocatedChanged(projectId, this, allocatedToDirectItemId, previousPercentageAllocated));
        }

        /// <summary>
        /// Includes the user column id, because an item stores one value per user column.
        /// </summary>
        protected override void RaiseUserColumnValueChangedFact(Guid projectId, Guid userColumnId, string previousUserColumnValue) {
            DomainFacts.Raise(new DirectCostScheduleItemUserColumnValueChanged(projectId, this, userColumnId, previousUserColumnValue));
        }

        protected override void RaiseDirectlyAllocatedToChangedFact(Guid projectId, Guid allocatedToDirectItemId) {
            DomainFacts.Raise(new DirectCostScheduleItemDirectAllocatedToChanged(projectId, this, allocatedToDirectItemId));
        }

        /// <summary>
        /// Note link and unlink facts carry ids rather than the item object.
        /// </summary>
        protected override void RaiseItemNoteLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId) {
            DomainFacts.Raise(new DirectCostScheduleItemNoteLinkedFact(projectId, itemId, itemNoteId));
        }

        protected override void RaiseItemNoteUnLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId) {
            DomainFacts.Raise(new DirectCostScheduleItemNoteUnLinkedFact(projectId, itemId, itemNoteId));
        }

        /// <summary>
        /// NominationType and NominationValue are validated and changed together in SetNomination.
        /// </summary>
        [JsonProperty(PropertyName = "NT")]
        public NominationType NominationType { get; protected set; }

        [JsonProperty(PropertyName = "NV")]
        public decimal NominationValue { get; protected set; }

        /// <summary>
        /// The six Receives*Spread flags are set in the constructors and changed only through
        /// SetNomination. The nomination fact covers changes to all of them.
        /// </summary>
        [JsonProperty(PropertyName = "ROS")]
        public bool ReceivesOverheadSpread { get; protected set; }

        [JsonProperty(PropertyName = "RMS")]
        public bool ReceivesMarginSpread { get; protected set; }

        [JsonProperty(PropertyName = "RPREAS")]
        public bool ReceivesPreAdjustmentSpread { get; protected set; }

        [JsonProperty(PropertyName = "RPOSTAS")]
        public bool ReceivesPostAdjustmentSpread { get; protected set; }

        [JsonProperty(PropertyName = "RRAOS")]
        public bool ReceivesRiskAndOpportunitiesSpread { get; protected set; }

        [JsonProperty(PropertyName = "RHIS")]
        public bool ReceivesHiddenItemSpread { get; protected set; }

        /// <summary>
        /// Changed through SetNomination along with the other nomination settings.
        /// </summary>
        [JsonProperty(PropertyName = "ZST")]
        public string ZeroSellText { get; private set; }

        /// <summary>
        /// Checks run in a fixed order, and the first match wins. A line with formula "A+B" and a
        /// provisional sum of 500 is Formula. With no formula and a sum of 500 it is Provisional.
        /// With neither and a quantity of null or 0 it is TextOnly. With quantity 3 it is Standard.
        /// A formula made only of whitespace counts as no formula.
        /// </summary>
        [JsonIgnore]
        public override CostScheduleItemMode Mode {
            get {
                if (Formula.IsNotNullOrWhiteSpace()) {
                    return CostScheduleItemMode.Formula;
                }

                if (ProvisionalSum.HasValue) {
                    return CostScheduleItemMode.Provisional;
                }

                if (!Quantity.HasValue || Quantity == 0) {
                    return CostScheduleItemMode.TextOnly;
                }

                return CostScheduleItemMode.Standard;
            }
        }

        /// <summary>
        /// ExcludedFromProject, a summation formula or a rate-only item always lock the sum.
        /// Item state only locks it in Standard mode, so a Finished or Checked text-only line stays
        /// editable.
        /// </summary>
        [JsonIgnore]
        public bool IsProvisionalSumReadOnly => 
            ExcludedFromProject 
            || Mode == CostScheduleItemMode.Formula 
            || ItemType == CostScheduleItemType.RateOnly
            || (Mode == CostScheduleItemMode.Standard && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Check));

        /// <summary>
        /// Validation runs only when a value is supplied, so clearing with null goes ahead even
        /// when IsProvisionalSumReadOnly is true. The previous state is captured before the
        /// no-change return, so the out parameter is always assigned, even when nothing changes.
        /// </summary>
        public void SetProvisionalSum(Guid projectId, decimal? provisionalSum, out DirectCostScheduleItemProvisionalSumChangingPreviousStateDto previousState) {
            // A line that takes a provisional sum has its quantity forced to this value of 1.
            var quantityValue = 1;

            if (provisionalSum.HasValue) {
                ValidateCanProvisionalSumBeUpdated();
            }

            // This snapshot is what RestoreProvisionalSumFromPreservedState replays. It is taken
            // before any of the changes below, so it records the resource and hidden flag as they
            // were.
            previousState = new DirectCostScheduleItemProvisionalSumChangingPreviousStateDto {Id = Id, ProvisionalSum = ProvisionalSum, ResourceId = ResourceId, IsHidden = IsHidden};

            // This equality check runs before zero is turned into null. So a request of 0 on a
            // line with no sum gets past this point, becomes null, and still raises the facts
            // below.
            if (ProvisionalSum == provisionalSum) {
                return;
            }

            // Zero and null mean the same thing here: both remove the provisional sum. This keeps
            // Mode from reporting Provisional for a sum of 0.
            if (provisionalSum == 0) {
                provisionalSum = null;
            }

            if (provisionalSum.HasValue && !Validator.IsValidNumber(provisionalSum.Value, false)) {
                throw new ExpertEstimationException("The provisional sum for line {0} must be less than {1:n0}".FormatWith(LineNumber, 100000000000000M));
            }

            var previousProvisional = ProvisionalSum;
            ProvisionalSum = provisionalSum;

            // While a provisional sum is set, the line has no resource and a quantity of 1. The
            // quantity's own previous state goes into the DTO so it can be restored; the previous
            // resource is already in the snapshot.
            if (ProvisionalSum != null) {
                SetResourceInternal(projectId, null);
                SetQuantityInternal(projectId, quantityValue, false, out var quantityPreviousState);
                previousState.QuantityState = quantityPreviousState;
            }

            // Raised whether the sum was set or cleared, with the replaced value so subscribers
            // can compare old and new.
            DomainFacts.Raise(new DirectCostScheduleItemProvisionalSumChanged(projectId, this, previousProvisional));
            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// A null identifier clears the matrix link without running validation. Setting a non-null
        /// one requires editable estimate fields, no summation formula and a quantity.
        /// </summary>
        public void SetMatrixItemIdentifier(Guid projectId, MatrixItemIdentifier matrixItemIdentifier) {
            if (matrixItemIdentifier != null) ValidateCanMatrixItemIdentifierBeUpdated();

            // The static Equals handles null on either side, so clearing an identifier that is
            // already null returns here and raises no fact.
            if (Equals(MatrixItemIdentifier, matrixItemIdentifier)) {
                return;
            }

            var previousValue = MatrixItemIdentifier;
            MatrixItemIdentifier = matrixItemIdentifier;

            RaiseMatrixItemChangedFact(projectId, previousValue);
            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Text-only, provisional and non-contributing formula lines ignore the call silently,
        /// without throwing. Every field is compared on its own, and a single nomination fact is
        /// raised only if at least one of them changed.
        /// </summary>
        public void SetNomination(Guid projectId, NominationType nominationType, decimal nominatedValue,
            decimal? lockedSellRate, bool receivesOverhead, bool receivesMargin, bool receivesPreAdjustments, 
            bool receivesPostAdjustments, bool receivesHiddenItem, bool receivesRiskAndOpportunities, string zeroSellText) {
            if (Mode != CostScheduleItemMode.Standard && !IsContributingFormula) {
                return;
            }

            var isDirty = false;

            // The value is validated against the type whenever the type or the value changes.
            if (this.NominationType != nominationType || NominationValue != nominatedValue) {
                switch (nominationType) {
                    // Rate and Total need only a number that Validator.IsValidNumber accepts.
                    case NominationType.Rate:
                        if (!Validator.IsValidNumber(nominatedValue, false)) {
                            throw new ArgumentException(Resources.DirectCostScheduleItemNominationInvalidNumberMessage, nameof(nominatedValue));
                        }
                        break;
                    case NominationType.Total:
                        if (!Validator.IsValidNumber(nominatedValue, false)) {
                            throw new ArgumentException(Resources.DirectCostScheduleItemNominationInvalidNumberMessage, nameof(nominatedValue));
                        }
                        break;

                    // A percentage is checked with the validator's percentage rule, not the number
                    // rule.
                    case NominationType.Percentage:                        
                        if (!Validator.IsValidPercentage(nominatedValue, false)) {
                            throw new ArgumentException(Resources.DirectCostScheduleItemNominationInvalidPercentageMessage, nameof(nominatedValue));
                        }
                        break;

                    // ZeroSell and EstimatedCost carry no amount, so the value must be zero. For
                    // example, moving from Rate 25 to ZeroSell with 0 passes, but ZeroSell with 5
                    // throws.
                    case NominationType.ZeroSell:
                        if (!nominatedValue.IsZero()) {
                            throw new ArgumentException(Resources.DirectCostScheduleItemNominationNotZeroCostMessage, nameof(nominatedValue));
                        }
                        break;

                    case NominationType.EstimatedCost:
                        if (!nominatedValue.IsZero()) {
                            throw new ArgumentException(Resources.DirectCostScheduleItemNominationNotZeroSellMessage, nameof(nominatedValue));
                        }
                        break;
                }

                this.NominationType = nominationType;
                isDirty = true;
            }

            // Assigned separately from the type so a change of value alone, with the type
            // unchanged, also marks the item dirty. The value was already validated in the block
            // above.
            if (NominationValue != nominatedValue) {
                NominationValue = nominatedValue;
                isDirty = true;
            }
            
            // LockedSellRate belongs to the base item, but a change made here is announced only
            // through the nomination fact.
            if (LockedSellRate != lockedSellRate) {
                LockedSellRate = lockedSellRate;
                isDirty = true;
            }

            if (ReceivesOverheadSpread != receivesOverhead) {
                ReceivesOverheadSpread = receivesOverhead;
                isDirty = true;
            }

            if (ReceivesMarginSpread != receivesMargin) {
                ReceivesMarginSpread = receivesMargin;
                isDirty = true;
            }

            if (ReceivesPostAdjustmentSpread != receivesPostAdjustments) {
                ReceivesPostAdjustmentSpread = receivesPostAdjustments;
                isDirty = true;
            }

            if (ReceivesPreAdjustmentSpread != receivesPreAdjustments) {
                ReceivesPreAdjustmentSpread = receivesPreAdjustments;
                isDirty = true;
            }

            if (ReceivesHiddenItemSpread != receivesHiddenItem) {
                ReceivesHiddenItemSpread = receivesHiddenItem;
                isDirty = true;
            }

            if (ReceivesRiskAndOpportunitiesSpread != receivesRiskAndOpportunities) {
                ReceivesRiskAndOpportunitiesSpread = receivesRiskAndOpportunities;
                isDirty = true;
            }

            if (ZeroSellText != zeroSellText)
            {
                ZeroSellText = zeroSellText;
                isDirty = true;
            }

            // If nothing differed, no facts are raised, so repeated identical calls cause no
            // churn.
            if (!isDirty) {
                return;
            }

            DomainFacts.Raise(new DirectCostScheduleItemNominationChanged(projectId, this));
            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// The no-change check comes first, so un-hiding is always allowed and hiding an already
        /// hidden line skips the rules below. Hiding is allowed only for a Contributing line in
        /// Standard or Formula mode.
        /// </summary>
        public void SetIsHidden(Guid projectId, bool isHidden) {
            if (IsHidden == isHidden) {
                return;
            }

            if (ItemType != CostScheduleItemType.Contributing && isHidden) {
                throw new ExpertEstimationException("Only items that are contributing and not provisional can be made hidden items.");
            }

            if ((Mode == CostScheduleItemMode.TextOnly || Mode == CostScheduleItemMode.Provisional) && isHidden) {
                throw new ExpertEstimationException("Text Only and Provisional items cannot be made Hidden.");
            }

            IsHidden = isHidden;
            DomainFacts.Raise(new DirectCostScheduleItemIsHiddenChanged(projectId, this));
            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Calls made through the ICostScheduleItem interface also clear IsHidden when the line
        /// becomes Contributing. Calling the class's own SetItemType directly skips that step.
        /// </summary>
        void ICostScheduleItem.SetItemType(Guid projectId, CostScheduleItemType itemType) {
            SetItemType(projectId, itemType);

            if (itemType == CostScheduleItemType.Contributing) {
                SetIsHidden(projectId, false);
            }
        }

        /// <summary>
        /// The order matters. Restoring the sum first lets a non-null sum force quantity 1 and
        /// clear the resource. Then the captured quantity and the resource are put back over those
        /// changes. For example, a line with resource R and quantity 5 that was given a sum of 200
        /// goes back to no sum, quantity 5 and resource R.
        /// </summary>
        public void RestoreProvisionalSumFromPreservedState(Guid projectId, DirectCostScheduleItemProvisionalSumChangingPreviousStateDto previousState) {
            if (previousState == null) return;

            // Restoring a non-null sum runs the provisional sum validation again, so it can throw
            // if the line has since become read-only.
            SetProvisionalSum(projectId, previousState.ProvisionalSum, out var _);
            RestoreQuantityFromPreservedState(projectId, previousState.QuantityState, false);

            SetResourceInternal(projectId, previousState.ResourceId);

            // The hidden flag is replayed only when the current type and mode permit it. Otherwise
            // SetIsHidden would throw when asked to hide.
            if (ItemType == CostScheduleItemType.Contributing && Mode != CostScheduleItemMode.Provisional && Mode != CostScheduleItemMode.TextOnly) {
                SetIsHidden(projectId, previousState.IsHidden);
            }

            // Raised on every restore, even when the steps above changed nothing.
            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Allowed only on quoted lines, and the quantity passes straight to the base's internal
        /// setter.
        /// </summary>
        public void SetQuantityForSubcontractor(Guid projectId, decimal quantity) {
            if (!IsQuoted) {
                throw new ValidationException("Quantity cannot be set as item is not quoted.");
            }

            SetQuantityInternal(projectId, quantity, false, out var _);
        }

        /// <summary>
        /// Estimated quantity follows the same quoted-only rule as SetQuantityForSubcontractor, and
        /// null is passed through to clear it.
        /// </summary>
        public void SetEstimatedQuantityForSubcontractor(Guid projectId, decimal? estimatedQuantity) {
            if (!IsQuoted) {
                throw new ValidationException("Estimated Quantity cannot be set as item is not quoted.");
            }

            SetEstimatedQuantityInternal(projectId, estimatedQuantity);
        }

        /// <summary>
        /// The checks run in order, and the first failure throws a ValidationException with its own
        /// message.
        /// </summary>
        private void ValidateCanMatrixItemIdentifierBeUpdated() {
            if (AreEstimateFieldsReadOnly) {
                throw new ValidationException("Unable to update Matrix as the estimate fields are read-only");
            }

            if (IsNonContributingFormula) {
                throw new ValidationException("Unable to update Matrix as a summation formula has been set");
            }

            if (!Quantity.HasValue) {
                throw new ValidationException("Unable to update Matrix as the quantity has not been set");
            }
        }

        /// <summary>
        /// IsProvisionalSumReadOnly covers excluded lines, formula lines, rate-only lines, and
        /// Standard lines that are Finished or in Check.
        /// </summary>
        private void ValidateCanProvisionalSumBeUpdated() {
            if (IsProvisionalSumReadOnly) {
                throw new ValidationException("Provisional Sum cannot be updated as it is read-only");
            }

            if (Formula.IsNotNullOrWhiteSpace()) {
                throw new ValidationException("Provisional Sum cannot be updated because Formula has been set");
            }
        }
    }
}
