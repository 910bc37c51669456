/*
 * Abstract base for one cost schedule line. It holds the persisted values: numbering, text,
 * formula, quantities, resource, margins, formatting, direct allocations, user column values and
 * linked note ids. Public Set… methods change one value at a time. Most of them skip unchanged
 * input, store the new value, call an abstract Raise…Fact hook with the old value, and then raise
 * ShardChanged through DomainFacts. Read-only flags derived from Mode, ItemState and Quantity feed
 * the Validate… checks that guard the public quantity, estimated quantity and resource setters;
 * the …Internal variants skip those checks. Formula and quantity changes hand back snapshot DTOs
 * of earlier values, which the Restore… methods replay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Media;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Validation;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Entities.CostSchedule
{
    /// <summary>
    /// Subclasses supply Mode and ScheduleType and implement every Raise…Fact hook. The JSON
    /// property names are short codes, so changing one of those strings changes the key under which
    /// the value is stored and read back.
    /// </summary>
    public abstract class CostScheduleItem : Entity, ICostScheduleItem, IScheduleItemMarginSettigs, IManageItemNoteLinks
    {
        /// <summary>
        /// Fixed per subclass. The read-only, inclusion and allocation rules below test it against
        /// Standard, Formula and TextOnly.
        /// </summary>
        [JsonProperty("M")]
        public abstract CostScheduleItemMode Mode { get; }

        /// <summary>
        /// Serialized even though it is protected, because Newtonsoft honours JsonProperty on
        /// non-public members.
        /// </summary>
        [JsonProperty("ST")]
        protected abstract ScheduledCalculationType ScheduleType { get; }

        #region Fact Raising Methods

        /// <summary>
        /// Each hook is called after the new value has been stored and before ShardChanged is
        /// raised, and it receives the value held before the change, so a subclass can describe the
        /// transition from old to new.
        /// </summary>
        protected abstract void RaiseItemNumberChangedFact(Guid projectId, string previousItemNumber);

        protected abstract void RaiseDescriptionChangedFact(Guid projectId, string previousDescription);

        protected abstract void RaiseCostEstimateChangedFact(Guid projectId, Guid? previousCostEstimateId);

        protected abstract void RaiseResourceChangedFact(Guid projectId, Guid? previousResourceId);

        protected abstract void RaiseUnitChangedFact(Guid projectId, string previousUnit);

        protected abstract void RaiseExcludedFromProjectChangedFact(Guid projectId, bool previouslyExcluded);

        protected abstract void RaiseLineNumberChangedFact(Guid projectId, int previousLineNumber);

        protected abstract void RaiseEffectiveParentIdChangedFact(Guid projectId, Guid previousEffectiveParentId);

        protected abstract void RaiseParentIdChangedFact(Guid projectId, Guid previousParentId);

        /// <summary>
        /// isSummation is passed as true by SetSummaryFormula, and by SetFormula when the formula
        /// info reports a summation; SetFormulaInternal leaves it false.
        /// </summary>
        protected abstract void RaiseFormulaChangedFact(Guid projectId, string previousFormula, bool isSummation = false);

        /// <summary>
        /// ineligibleCostEstimateLinesExist is forwarded untouched from SetQuantity and
        /// SetQuantityFromCalculation; the restore and formula paths always pass false.
        /// </summary>
        protected abstract void RaiseQuantityChangedFact(Guid projectId, decimal? previousQuantity, bool ineligibleCostEstimateLinesExist);

        protected abstract void RaiseEligibleForProRataChangedFact(Guid projectId, bool isEligibleForProRata);

        protected abstract void RaiseEstimatedQuantityChangedFact(Guid projectId, decimal? previousEstimatedQuantity);

        /// <summary>
        /// Receives both the old value and the old type, because SetAnticipatedValue always changes
        /// them as a pair.
        /// </summary>
        protected abstract void RaiseAnticipatedValueChangedFact(Guid projectId, decimal? previousAnticipatedValue, AnticipatedValueType prevAnticipatedValueType);

        protected abstract void RaiseItemTypeChangedFact(Guid projectId, CostScheduleItemType previousItemType);

        protected abstract void RaiseItemStateChangedFact(Guid projectId, CostScheduleItemState previousItemState);

        protected abstract void RaiseDurationChangedFact(Guid projectId, decimal? previousDuration);

        protected abstract void RaiseDurationTypeChangedFact(Guid projectId, DurationPeriodLength previousDurationType);

        protected abstract void RaiseIsQuotedChangedFact(Guid projectId, bool previousIsQuoted);

        protected abstract void RaiseHighlightChangedFact(Guid projectId, Color? previousHighlight);

        protected abstract void RaiseUnderlineChangedFact(Guid projectId, bool previousUnderline);

        protected abstract void RaiseItalicsChangedFact(Guid projectId, bool previousItalics);

        protected abstract void RaiseBoldChangedFact(Guid projectId, bool previousBold);

        /// <summary>
        /// Takes no previous value. The hook is only reached when the flag actually flipped, so the
        /// old value is the negation of the current HasPrecedingPageBreak.
        /// </summary>
        protected abstract void RaiseHasPrecedingPageBreakChangedFact(Guid projectId);

        protected abstract void RaiseCostEstimateResetFact(Guid projectId);

        protected abstract void RaiseItemWeightingChangedFact(Guid projectId, CostScheduleItemWeighting previousItemWeighting);

        protected abstract void RaiseTotalPercentageAllocatedFact(Guid projectId, decimal? previousTotalPercentageAllocated);

        protected abstract void RaiseSpecificApplyMarginToItemTypeChangedChangedFact(Guid projectId, ApplyMarginToItemType previousApplyToMarginType);

        protected abstract void RaiseSpecificMarginTypeChangedChangedFact(Guid projectId, MarginType previousMarginType);

        protected abstract void RaiseSpecificMarginValueChangedChangedFact(Guid projectId, decimal previousMarginValue);

        /// <summary>
        /// previousPercentageAllocated is null both when the entry was newly added and when the
        /// entry already existed with a null percentage.
        /// </summary>
        protected abstract void RaiseDirectPercentageAllocatedChangedFact(Guid projectId, Guid allocatedToDirectItemId, decimal? previousPercentageAllocated);

        protected abstract void RaiseUserColumnValueChangedFact(Guid projectId, Guid userColumnId, string previousUserColumnValue);

        /// <summary>
        /// Carries only the direct item id. The fact does not say whether the item was allocated or
        /// removed, so a subclass must read DirectCostScheduleAllocations to find out.
        /// </summary>
        protected abstract void RaiseDirectlyAllocatedToChangedFact(Guid projectId, Guid allocatedToDirectItemId);

        /// <summary>
        /// Unlike the other hooks, this pair also receives this item's own Id alongside the note
        /// id.
        /// </summary>
        protected abstract void RaiseItemNoteLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId);

        protected abstract void RaiseItemNoteUnLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId);

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing list for LinkedItemNoteIds. AddItemNoteLink refuses an id that is already
        /// present; the constructor copies whatever array it is given.
        /// </summary>
        private List<Guid> _linkedItemNoteIds = new List<Guid>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates only the two dictionaries. Enum properties keep their default values, and the
        /// note list comes from its field initializer.
        /// </summary>
        protected CostScheduleItem()
        {
            DirectCostScheduleAllocations = new Dictionary<Guid, decimal?>();
            UserColumnValues = new Dictionary<Guid, string>();
        }

        /// <summary>
        /// Starting state for a brand-new line: Contributing, Unfinished, durations measured in
        /// hours, and empty allocations, user columns and note links.
        /// </summary>
        protected CostScheduleItem(int lineNumber)
        {
            LineNumber = lineNumber;
            ItemType = CostScheduleItemType.Contributing;
            ItemState = CostScheduleItemState.Unfinished;
            DurationType = DurationPeriodLength.Hour;
            DirectCostScheduleAllocations = new Dictionary<Guid, decimal?>();
            UserColumnValues = new Dictionary<Guid, string>();
            _linkedItemNoteIds = new List<Guid>();
        }

        /// <summary>
        /// Same as the full constructor below, plus the line number. LineNumber is marked
        /// JsonIgnore and so has to be supplied separately.
        /// </summary>
        protected CostScheduleItem(
            int lineNumber,
            string itemNumber,
            string description,
            string formula,
            decimal? quantity,
            Guid? resourceId,
            string unit,
            bool excludedFromProject,
            CostScheduleItemType itemType,
            CostScheduleItemState itemState,
            decimal? lockedSellRate,
            Guid costEstimateId,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            IDictionary<Guid, decimal?> directCostScheduleAllocations,
            Guid parentId,
            Guid effectiveParentId,
            decimal? estimatedQuantity,
            Dictionary<Guid, string> userColumnValues,
            decimal? anticipatedValue,
            AnticipatedValueType anticipatedValueType,
            Color? highlight,
            bool underline,
            bool italics,
            bool bold,
            ApplyMarginToItemType applyToItemType,
            MarginType marginType,
            decimal marginValue,
            bool isQuoted,
            DurationPeriodLength durationType,
            Guid[] linkedItemNoteIds,
            decimal? duration,
            bool hasPrecedingPageBreak)
            : this(itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType,
                  itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated,
                  directCostScheduleAllocations, parentId, effectiveParentId, estimatedQuantity, userColumnValues, anticipatedValue, anticipatedValueType,
                  highlight, underline, italics, bold, applyToItemType, marginType, marginValue, isQuoted, durationType, linkedItemNoteIds, duration, hasPrecedingPageBreak)
        {
            // Runs after the chained constructor has assigned every other value.
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Assigns properties directly rather than through the Set… methods, so rebuilding an item
        /// raises no facts and no ShardChanged. Quantity and EstimatedQuantity still pass through
        /// their setters, which turn 0 into null.
        /// </summary>
        protected CostScheduleItem(
            string itemNumber,
            string description,
            string formula,
            decimal? quantity,
            Guid? resourceId,
            string unit,
            bool excludedFromProject,
            CostScheduleItemType itemType,
            CostScheduleItemState itemState,
            decimal? lockedSellRate,
            Guid costEstimateId,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            IDictionary<Guid, decimal?> directCostScheduleAllocations,
            Guid parentId,
            Guid effectiveParentId,
            decimal? estimatedQuantity,
            Dictionary<Guid, string> userColumnValues,
            decimal? anticipatedValue,
            AnticipatedValueType anticipatedValueType,
            Color? highlight,
            bool underline,
            bool italics,
            bool bold,
            ApplyMarginToItemType applyToItemType,
            MarginType marginType,
            decimal marginValue,
            bool isQuoted,
            DurationPeriodLength durationType,
            Guid[] linkedItemNoteIds,
            decimal? duration,
            bool hasPrecedingPageBreak)
        {
            ItemNumber = itemNumber;
            Description = description;
            Formula = formula;
            Quantity = quantity;
            EstimatedQuantity = estimatedQuantity;
            ResourceId = resourceId;
            Unit = unit;
            ExcludedFromProject = excludedFromProject;
            ItemType = itemType;
            ItemState = itemState;
            LockedSellRate = lockedSellRate;
            CostEstimateId = costEstimateId;
            ParentId = parentId;
            EffectiveParentId = effectiveParentId;
            ItemWeighting = itemWeighting;
            TotalPercentageAllocated = totalPercentageAllocated;
            // A non-null dictionary is stored by reference, not copied, so the caller and this
            // item share one instance. A null argument becomes a new empty dictionary.
            DirectCostScheduleAllocations = directCostScheduleAllocations ?? new Dictionary<Guid, decimal?>();
            UserColumnValues = userColumnValues ?? new Dictionary<Guid, string>();
            AnticipatedValue = anticipatedValue;
            Highlight = highlight;
            Underline = underline;
            Italics = italics;
            Bold = bold;
            ApplyToItemType = applyToItemType;
            MarginType = marginType;
            MarginValue = marginValue;
            IsQuoted = isQuoted;
            DurationType = durationType;
            Duration = duration;
            HasPrecedingPageBreak = hasPrecedingPageBreak;
            // The array is copied into a new list, so adding or removing links later does not
            // alter the caller's array. A null array gives an empty list.
            _linkedItemNoteIds = linkedItemNoteIds?.ToList() ?? new List<Guid>();
            AnticipatedValueType = anticipatedValueType;
        }

        #endregion

        #region Item Behaviour Properties

        /// <summary>
        /// True for every Formula-mode item, and for Standard items that are Finished or
        /// Provisional. Any other mode, such as TextOnly, gives false here.
        /// </summary>
        [JsonIgnore]
        public bool IsQuantityReadOnly =>
            Mode == CostScheduleItemMode.Formula || Mode == CostScheduleItemMode.Formula || 
            (Mode == CostScheduleItemMode.Standard && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional));

        /// <summary>
        /// Requires a quantity first. Example: a Standard, Contributing, Unfinished item with
        /// Quantity 5 gives false (editable). The same item once Finished, or with Quantity null,
        /// gives true. Every Formula-mode item gives true.
        /// </summary>
        [JsonIgnore]
        public bool IsEstimatedQuantityReadOnly => 
            !Quantity.HasValue || IsNonContributingFormula || Mode == CostScheduleItemMode.Formula ||
            (IsContributingItem && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional));

        /// <summary>
        /// Same rule as IsEstimatedQuantityReadOnly, applied to the duration fields.
        /// </summary>
        [JsonIgnore]
        public bool IsDurationReadOnly =>
            !Quantity.HasValue || IsNonContributingFormula || Mode == CostScheduleItemMode.Formula ||
            (IsContributingItem && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional));

        /// <summary>
        /// An empty effective parent marks a top-level item. SetEffectiveParentId uses this to
        /// decide whether to reset the item's margin settings.
        /// </summary>
        [JsonIgnore]
        public bool IsRoot => EffectiveParentId == Guid.Empty;

        /// <summary>
        /// A Contributing item type counts only in Standard mode, or in Formula mode while a
        /// quantity is held.
        /// </summary>
        [JsonIgnore]
        public bool IsContributingItem =>
            ItemType == CostScheduleItemType.Contributing &&
              (Mode == CostScheduleItemMode.Standard ||
                  IsContributingFormula
              );

        /// <summary>
        /// The Quantity setter stores 0 as null. A formula line whose quantity is 0 therefore
        /// counts as non-contributing, exactly like one with no quantity.
        /// </summary>
        [JsonIgnore]
        public bool IsNonContributingFormula =>
            Mode == CostScheduleItemMode.Formula && !Quantity.HasValue;

        /// <summary>
        /// Opposite of IsNonContributingFormula for Formula-mode items. For any other mode both
        /// flags are false.
        /// </summary>
        [JsonIgnore]
        public bool IsContributingFormula =>
            Mode == CostScheduleItemMode.Formula && Quantity.HasValue;

        /// <summary>
        /// Read-only for every mode except Standard or a contributing formula, and for any Finished
        /// or Provisional item. Example: a Formula item with Quantity 3 in the Unfinished state
        /// gives false, so its estimate fields are editable.
        /// </summary>
        [JsonIgnore]
        public bool AreEstimateFieldsReadOnly =>
            IsNonContributingFormula ||
            !(Mode == CostScheduleItemMode.Standard || IsContributingFormula) ||
              ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional;

        /// <summary>
        /// The result is true for every Formula-mode item, and for Standard items that are Finished
        /// or Provisional. Other modes give false.
        /// </summary>
        [JsonIgnore]
        public bool IsFormulaReadOnly =>
            Mode == CostScheduleItemMode.Formula ||
            (Mode == CostScheduleItemMode.Standard && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional)) ||
            (Mode == CostScheduleItemMode.Formula && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional) && Quantity.IsNotNullOrZero());

        #endregion

        #region Persisted Properties

        /// <summary>
        /// Position of the line in the schedule. It is not written to JSON, so the constructors and
        /// the two SetLineNumber methods supply it; assigning it directly raises nothing.
        /// </summary>
        [JsonIgnore]
        public int LineNumber { get; set; }

        [JsonProperty("IN")]
        public string ItemNumber { get; protected set; }

        [JsonProperty("D")]
        public string Description { get; protected set; }

        [JsonProperty("F")]
        public string Formula { get; protected set; }

        /// <summary>
        /// Changed only together with AnticipatedValue, through SetAnticipatedValue, or reset to
        /// None when the quantity is cleared.
        /// </summary>
        public AnticipatedValueType AnticipatedValueType { get; protected set; }

        [JsonProperty("IW")]
        public CostScheduleItemWeighting ItemWeighting { get; protected set; }

        /// <summary>
        /// Either set directly through SetTotalPercentageAllocated, or recomputed from the
        /// allocation values when SetDirectPercentageAllocated runs with updateTotal true.
        /// </summary>
        [JsonProperty("TPA")]
        public decimal? TotalPercentageAllocated { get; protected set; }

        /// <summary>
        /// Keyed by the id of the direct item. A null value means the item is allocated to that
        /// direct item with no percentage, which is what SetDirectAllocatedTo writes.
        /// </summary>
        [JsonProperty("DCSA")]
        public IDictionary<Guid, decimal?> DirectCostScheduleAllocations { get; protected set; }

        /// <summary>
        /// Nothing in this class adds keys. SetUserColumnValue only overwrites existing keys and
        /// throws for an unknown column id.
        /// </summary>
        [JsonProperty("UCV")]
        public Dictionary<Guid, string> UserColumnValues { get; protected set; }

        [JsonIgnore]
        public string FormulaError { get; private set; }

        private decimal? _quantity;
        [Number(true)]
        [JsonProperty("Q")]
        public decimal? Quantity
        {
            get
            {
                return _quantity;
            }

            protected set
            {
                // Zero and "no quantity" are the same state. Example: assigning 0m stores null, so
                // HasValue is false, the contributing-formula test fails and the estimate fields
                // become read-only.
                _quantity = value == 0 ? null : value;
            }
        }

        private decimal? _estimatedQuantity;
        [Number(true)]
        [JsonProperty("EQ")]
        public decimal? EstimatedQuantity
        {
            get
            {
                return _estimatedQuantity;
            }

            protected set
            {
                // Same normalisation as Quantity: an estimated quantity of 0 is stored as null.
                _estimatedQuantity = value == 0 ? null : value;
            }
        }

        [JsonProperty("RI")]
        public Guid? ResourceId { get; protected set; }

        [JsonProperty("U")]
        public string Unit { get; protected set; }

        [JsonProperty("EFP")]
        public bool ExcludedFromProject { get; protected set; }

        [JsonProperty("IT")]
        public CostScheduleItemType ItemType { get; protected set; }

        [JsonProperty("IS")]
        public CostScheduleItemState ItemState { get; protected set; }

        /// <summary>
        /// Has a public setter, so assigning it raises no fact and no ShardChanged.
        /// </summary>
        [JsonProperty("LSR")]
        public decimal? LockedSellRate { get; set; }

        [JsonProperty("CEID")]
        public Guid CostEstimateId { get; protected set; }

        [JsonProperty("PID")]
        public Guid ParentId { get; protected set; }

        [JsonProperty("EPID")]
        public Guid EffectiveParentId { get; protected set; }

        /// <summary>
        /// Unlike Quantity, a zero here is stored as zero and not turned into null.
        /// </summary>
        [Number(true)]
        [JsonProperty("AV")]
        public decimal? AnticipatedValue { get; protected set; }

        [JsonProperty("HC")]
        public Color? Highlight { get; protected set; }

        [JsonProperty("UL")]
        public bool Underline { get; protected set; }

        [JsonProperty("I")]
        public bool Italics { get; protected set; }

        [JsonProperty("B")]
        public bool Bold { get; protected set; }

        [JsonProperty("HPB")]
        public bool HasPrecedingPageBreak { get; protected set; }

        [JsonProperty("ATT")]
        public ApplyMarginToItemType ApplyToItemType { get; protected set; }

        [JsonProperty("MT")]
        public MarginType MarginType { get; protected set; }

        [JsonProperty("MV")]
        public decimal MarginValue { get; protected set; }

        [JsonProperty("IQ")]
        public bool IsQuoted { get; protected set; }

        [JsonProperty("DT")]
        public DurationPeriodLength DurationType { get; protected set; }

        [JsonProperty("DUR")]
        public decimal? Duration { get; protected set; }

        /// <summary>
        /// Returns the backing list itself typed as IEnumerable, so it reflects later link changes.
        /// </summary>
        [JsonProperty("NOTES")]
        public IEnumerable<Guid> LinkedItemNoteIds
        {
            get
            {
                return _linkedItemNoteIds;
            }
        }
        #endregion

        #region Public Public Methods

        /// <summary>
        /// Returns false without raising anything when the note is already linked. Otherwise it
        /// appends the id, raises the linked fact, raises ShardChanged and returns true.
        /// </summary>
        public bool AddItemNoteLink(Guid projectId, Guid itemNoteId)
        {
            if (_linkedItemNoteIds.Contains(itemNoteId))
            {
                // Already linked
                return false;
            }

            _linkedItemNoteIds.Add(itemNoteId);

            RaiseItemNoteLinkedFact(projectId, Id, itemNoteId);

            DomainFacts.Raise(new ShardChanged(this));
            return true;
        }

        public bool RemoveItemNoteLink(Guid projectId, Guid itemNoteId)
        {
            // Remove is reached only after Contains has succeeded, and it removes the first
            // matching id. If the id is absent, no fact is raised and the method returns false.
            var unlinked = _linkedItemNoteIds.Contains(itemNoteId) &&
                           _linkedItemNoteIds.Remove(itemNoteId);
            if (unlinked)
            {
                RaiseItemNoteUnLinkedFact(projectId, Id, itemNoteId);

                DomainFacts.Raise(new ShardChanged(this));
            }
            return unlinked;
        }

        /// <summary>
        /// An item counts only when it is not excluded, not TextOnly, and not Unfinished, unless
        /// ignoreItemState is set. Example: an Unfinished Standard item gives false with
        /// ignoreItemState false, and true with it true.
        /// </summary>
        public virtual bool IsIncludedInCalculations(bool ignoreItemState)
        {
            return (ignoreItemState || ItemState != CostScheduleItemState.Unfinished) &&
                   ExcludedFromProject == false &&
                   Mode != CostScheduleItemMode.TextOnly;
        }

        /// <summary>
        /// Ignores Mode, so a TextOnly item that is not Unfinished and not excluded counts as
        /// included here but not in IsIncludedInCalculations.
        /// </summary>
        [JsonIgnore]
        public virtual bool IsIncluded => 
            (ItemState != CostScheduleItemState.Unfinished) && !ExcludedFromProject;

        /// <summary>
        /// TextOnly and Formula items can never be allocated; Standard items can.
        /// </summary>
        [JsonIgnore]
        public virtual bool IsValidToAllocate =>
            IsNonContributingFormula == false &&
            Mode != CostScheduleItemMode.TextOnly &&
            Mode != CostScheduleItemMode.Formula;

        /// <summary>
        /// itemsByParentId is keyed by parent id, so the lookup asks whether any entry lists this
        /// item as its parent. Only TextOnly items can qualify.
        /// </summary>
        public bool IsHeaderItem<TCostScheduleItemType>(IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId)
            where TCostScheduleItemType : ICostScheduleItem
        {
            return Mode == CostScheduleItemMode.TextOnly && itemsByParentId.ContainsKey(Id);
        }

        public void SetItemNumber(Guid projectId, string itemNumber)
        {
            // An equal value returns early, so a no-op raises no fact and no ShardChanged. The
            // setters below mostly follow the same compare, store, fact, ShardChanged order.
            if (ItemNumber == itemNumber)
                return;

            var prevItemNumber = ItemNumber;
            ItemNumber = itemNumber;

            RaiseItemNumberChangedFact(projectId, prevItemNumber);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description)
                return;

            var prevDescription = Description;
            Description = description;

            RaiseDescriptionChangedFact(projectId, prevDescription);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetResource(Guid projectId, Guid? resourceId)
        {
            // Only ids that pass IsNotNullOrEmpty are validated. Any other id goes straight to
            // SetResourceInternal, which also handles clearing the resource.
            if (resourceId.IsNotNullOrEmpty())
            {
                ValidateResourceCanBeUpdated();
            }
            SetResourceInternal(projectId, resourceId);
        }

        /// <summary>
        /// Leaves this item's own ResourceId untouched. It adds a line to the given cost estimate,
        /// gives that line a quantity-reference formula and assigns the resource to the line. An id
        /// that fails the emptiness check does nothing.
        /// </summary>
        public void SetResourceAsCostEstimate(Guid projectId, Guid? resourceId, IUpdatableCostEstimate costEstimate)
        {
            if (resourceId.IsNullOrEmpty())
                return;
            var line = costEstimate.AddLine(projectId);
            var costEstimateLine = line as CostEstimateLine;
            // AddLine has already run at this point, so the line exists in the estimate when this
            // exception is thrown.
            if (costEstimateLine == null)
            {
                throw new InvalidOperationException("It is not possible to add anything except a CostEstimateLine to CostScheduleItem");
            }
            // The line references #ESTQTY when an estimated quantity is held, and #QTY otherwise.
            var formula = EstimatedQuantity.IsNotNull() ? "#ESTQTY" : "#QTY";
            costEstimateLine.SetFormula(formula);

            costEstimateLine.SetResource(resourceId, null);
        }

        public void SetCostEstimate(Guid projectId, Guid costEstimateId)
        {
            // An empty id is rejected with NotImplementedException. There is no equality check, so
            // setting the same id again still raises the fact and ShardChanged.
            if (costEstimateId.IsEmpty())
            {
                throw new NotImplementedException("It is not possible to set a Cost Schedule Item Cost Estimate reference Id to null or empty.");
            }

            var previousCostEstimateId = CostEstimateId;

            CostEstimateId = costEstimateId;

            RaiseCostEstimateChangedFact(projectId, previousCostEstimateId);

            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Performs no validation. It is used by the quantity-clearing cascade and by restore,
        /// where the resource must be reset whatever the read-only flags say.
        /// </summary>
        protected void SetResourceInternal(Guid projectId, Guid? resourceId)
        {
            if (ResourceId == resourceId)
                return;

            var previousResourceId = ResourceId;
            ResourceId = resourceId;

            RaiseResourceChangedFact(projectId, previousResourceId);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetUnit(Guid projectId, string unit)
        {
            // Unit changes are never validated; SetUnit only forwards to the internal setter.
            SetUnitInternal(projectId, unit);
        }

        protected void SetUnitInternal(Guid projectId, string unit)
        {
            if (Unit == unit)
                return;

            var previousUnit = Unit;
            Unit = unit;

            RaiseUnitChangedFact(projectId, previousUnit);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetExcludedFromProject(Guid projectId, bool excludedFromProject)
        {
            if (ExcludedFromProject == excludedFromProject)
                return;

            var previouslyExcluded = ExcludedFromProject;
            ExcludedFromProject = excludedFromProject;

            RaiseExcludedFromProjectChangedFact(projectId, previouslyExcluded);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetLineNumber(Guid projectId, int lineNumber)
        {
            if (LineNumber == lineNumber)
                return;

            var prevLineNumber = LineNumber;
            LineNumber = lineNumber;

            RaiseLineNumberChangedFact(projectId, prevLineNumber);

            // No ShardChanged event is raised, as the value when persistend
            // is ignored.
        }

        /// <summary>
        /// Renumbers the line without raising any fact or ShardChanged.
        /// </summary>
        public void SetLineNumberWithoutFact(int lineNumber)
        {
            if (LineNumber == lineNumber)
                return;

            LineNumber = lineNumber;
        }

        public void SetFormula(Guid projectId, IFormulaInfo formulaInfo)
        {
            // A null formula info clears Formula to null and returns without raising a fact or
            // ShardChanged.
            if (formulaInfo == null)
            {
                Formula = null;
                return;
            }

            // The comparison uses the raw text, before it is normalised. Example: with Formula ""
            // and text "  ", the values differ, so "" is stored again and a formula fact is
            // raised.
            if (formulaInfo.Text == Formula)
                return;

            // Snapshot of the values before the change. Only its Formula is passed on, to the fact
            // at the end of the method.
            var previousState = new CostScheduleItemFormulaChangingPreviousStateDto
            {
                Id = Id,
                Formula = Formula,
                CostScheduleItemQuantityChangingPreviousState = new CostScheduleItemQuantityChangingPreviousStateDto
                {
                    Id = Id,
                    Quantity = Quantity,
                    EstimatedQuantity = EstimatedQuantity,
                    ResourceId = ResourceId,
                    Unit = Unit,
                    AnticipatedValue = AnticipatedValue,
                    AnticipatedValueType = AnticipatedValueType
                }
            };
            
            Formula = string.IsNullOrWhiteSpace(formulaInfo.Text) ? string.Empty : formulaInfo.Text;

            // A summation formula clears the quantity and the unit first. The clearing cascade in
            // SetQuantityInternal raises its own facts, so those all fire before the formula fact.
            if (formulaInfo.IsSummationFormula)
            {
                SetQuantityInternal(projectId, null, false, out var previousSummationState);
                SetUnitInternal(projectId, null);
                
                // Replaced with the snapshot from SetQuantityInternal, which also captures
                // DurationType and Duration.
                previousState.CostScheduleItemQuantityChangingPreviousState = previousSummationState;
            }

            RaiseFormulaChangedFact(projectId, previousState.Formula, formulaInfo.IsSummationFormula);

            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// previousState stays null when the formula is unchanged. Otherwise it captures the old
        /// formula, the unit and the quantity snapshot. The quantity and unit are cleared before
        /// Formula is assigned, so their facts fire before the summation formula fact.
        /// </summary>
        public void SetSummaryFormula(Guid projectId, string formula, out CostScheduleItemFormulaChangingPreviousStateDto previousState)
        {
            previousState = null;

            if (Formula == formula)
                return;

            previousState = new CostScheduleItemFormulaChangingPreviousStateDto()
            {
                Id = Id,
                Formula = Formula,
                Unit = Unit,
            };

            SetQuantityInternal(projectId, null, false, out var prevQuantityState);
            previousState.CostScheduleItemQuantityChangingPreviousState = prevQuantityState;
            SetUnitInternal(projectId, null);

            Formula = formula;

            RaiseFormulaChangedFact(projectId, previousState.Formula, true);

            DomainFacts.Raise(new ShardChanged(this));
        }

        void SetFormulaInternal(Guid projectId, string formula,
            CostScheduleItemFormulaChangingPreviousStateDto previousState, CostScheduleItemMode previousMode)
        {
            // Stores the formula as given, with no equality check and no normalisation. Callers do
            // the early-return comparison themselves.
            Formula = formula;

            RaiseFormulaChangedFact(projectId, previousState.Formula);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetEmptyFormula(Guid projectId,
            out CostScheduleItemFormulaChangingPreviousStateDto previousState)
        {
            previousState = null;

            // A formula that is already null or blank leaves previousState null and raises
            // nothing.
            if (Formula.IsNullOrWhiteSpace())
                return;

            previousState = new CostScheduleItemFormulaChangingPreviousStateDto()
            {
                Id = Id,
                Formula = Formula
            };

            var prevMode = Mode;
            // The quantity is not touched, unlike SetSummaryFormula, which also clears the
            // quantity and unit.
            SetFormulaInternal(projectId, string.Empty, previousState, prevMode);
        }

        public void SetQuantityAffectingFormula(Guid projectId,
            string formula,
            decimal? quantity,
            out CostScheduleItemFormulaChangingPreviousStateDto previousState)
        {
            previousState = null;

            // previousState stays null when the formula text is unchanged, even if the quantity
            // passed in differs.
            if (Formula == formula)
                return;

            previousState = new CostScheduleItemFormulaChangingPreviousStateDto
            {
                Id = Id,
                Formula = Formula
            };

            var prevMode = Mode;
            // The quantity goes through SetQuantityInternal, which skips the read-only and formula
            // checks in SetQuantity. Its facts fire before the formula fact.
            SetQuantityInternal(projectId, quantity, false, out var prevState);
            previousState.CostScheduleItemQuantityChangingPreviousState = prevState;

            SetFormulaInternal(projectId, formula, previousState, prevMode);
        }

        public void SetQuantity(Guid projectId, decimal? quantity, bool ineligibleCostEstimateLinesExist,
            out CostScheduleItemQuantityChangingPreviousStateDto previousState)
        {
            // Only a non-null quantity is validated, so clearing is always allowed. A 0 is
            // non-null, so it is validated and then cleared.
            if (quantity != null)
                ValidateQuantityCanBeUpdated();

            SetQuantityInternal(projectId, quantity, ineligibleCostEstimateLinesExist, out previousState);
        }

        protected void SetQuantityInternal(Guid projectId, decimal? quantity,
            bool ineligibleCostEstimateLinesExist,
            out CostScheduleItemQuantityChangingPreviousStateDto previousState)
        {
            // The snapshot is built before the equality check, so the out parameter is filled even
            // when nothing changes.
            previousState = new CostScheduleItemQuantityChangingPreviousStateDto
            {
                Id = Id,
                Quantity = Quantity,
                ResourceId = ResourceId,
                Unit = Unit,
                EstimatedQuantity = EstimatedQuantity,
                DurationType = DurationType,
                Duration = Duration,
                AnticipatedValue = AnticipatedValue,
                AnticipatedValueType = AnticipatedValueType,
            };

            // Compares against the stored value, which is never 0. For example, an input of 0 when
            // Quantity is already null does not match, so the clearing branch below still runs.
            if (Quantity == quantity)
                return;

            // Clearing cascades through the dependent setters: resource, state back to Unfinished,
            // estimated quantity, duration type Hour, duration, and anticipated value None. Each
            // raises its own fact if its value changed, all before the quantity fact. Quantity is
            // nulled first, so a Formula item is already non-contributing and SetItemState leaves
            // its state alone.
            if (quantity.IsNullOrZero())
            {
                Quantity = null;
                SetResourceInternal(projectId, null);
                SetItemState(projectId, CostScheduleItemState.Unfinished);
                SetEstimatedQuantityInternal(projectId, null);
                SetDurationType(projectId, DurationPeriodLength.Hour);
                SetDuration(projectId, null);
                SetAnticipatedValue(projectId, null, AnticipatedValueType.None);
            }
            else
            {
                Quantity = quantity;
            }

            RaiseQuantityChangedFact(projectId, previousState.Quantity, ineligibleCostEstimateLinesExist);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetQuantityFromCalculation(Guid projectId, decimal? quantity, bool ineligibleCostEstimateLinesExist)
        {
            // Calculation results skip ValidateQuantityCanBeUpdated, so a formula or read-only
            // item can still receive its computed quantity. The snapshot is discarded.
            SetQuantityInternal(projectId, quantity, ineligibleCostEstimateLinesExist, out var _);
        }

        public void SetEstimatedQuantity(Guid projectId, decimal? estimatedQuantity)
        {
            // A non-null value throws ValidationException when there is no quantity, or when
            // IsEstimatedQuantityReadOnly holds. Clearing is never validated.
            if (estimatedQuantity != null)
                ValidateEstimatedQuantityCanBeUpdated();

            SetEstimatedQuantityInternal(projectId, estimatedQuantity);
        }

        protected void SetEstimatedQuantityInternal(Guid projectId, decimal? estimatedQuantity)
        {
            // Compares before the setter turns 0 into null. Example: input 0 while the stored
            // value is null does not match, so null is stored again and a fact is raised with
            // previous value null.
            if (estimatedQuantity == EstimatedQuantity)
                return;

            var prevEstimatedQty = EstimatedQuantity;
            EstimatedQuantity = estimatedQuantity;

            RaiseEstimatedQuantityChangedFact(projectId, prevEstimatedQty);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetItemType(Guid projectId, CostScheduleItemType itemType)
        {
            if (ItemType == itemType)
                return;

            var prevItemType = ItemType;
            ItemType = itemType;

            RaiseItemTypeChangedFact(projectId, prevItemType);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetItemState(Guid projectId, CostScheduleItemState itemState)
        {
            if (ItemState == itemState)
                return;

            // Silently ignored for items that are neither Standard nor contributing formulas.
            // Example: a TextOnly item, or a Formula item with no quantity, keeps its current
            // state.
            if (Mode != CostScheduleItemMode.Standard && IsContributingFormula == false)
                return;

            var prevItemState = ItemState;
            ItemState = itemState;

            RaiseItemStateChangedFact(projectId, prevItemState);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetDuration(Guid projectId, decimal? duration)
        {
            if (Duration == duration)
                return;

            var previousDuration = Duration;
            Duration = duration;

            RaiseDurationChangedFact(projectId, previousDuration);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetDurationType(Guid projectId, DurationPeriodLength durationType)
        {
            if (DurationType == durationType)
                return;

            var previousDurationType = DurationType;
            DurationType = durationType;

            RaiseDurationTypeChangedFact(projectId, previousDurationType);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetEffectiveParentId(Guid projectId, Guid effectiveParentId)
        {
            // There is no equality check, so the fact and ShardChanged are raised even when the id
            // is unchanged.
            var previousEffectiveParentId = EffectiveParentId;
            EffectiveParentId = effectiveParentId;

            RaiseEffectiveParentIdChangedFact(projectId, previousEffectiveParentId);

            DomainFacts.Raise(new ShardChanged(this));

            // Margin values -  Top level item type
            if (IsRoot == false)
            {
                SetMarginValue(projectId, 0);
                SetApplyMarginToItemType(projectId, ApplyMarginToItemType.Project);
                SetMarginType(projectId, MarginType.ExtraMargin);
            }
        }

        public bool SetIsQuoted(Guid projectId, bool isQuoted)
        {
            // The method returns the value held before the call in both branches, because when
            // unchanged the current value equals the previous one.
            if (IsQuoted == isQuoted) return IsQuoted;

            var prevWasQuoted = IsQuoted;
            IsQuoted = isQuoted;

            RaiseIsQuotedChangedFact(projectId, prevWasQuoted);

            DomainFacts.Raise(new ShardChanged(this));
            return prevWasQuoted;
        }

        public void SetParentId(Guid projectId, Guid parentId)
        {
            // Always raises the fact and ShardChanged, with no equality check. Unlike
            // SetEffectiveParentId, it leaves the margins alone.
            var previousParentId = ParentId;
            ParentId = parentId;

            RaiseParentIdChangedFact(projectId, previousParentId);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetAnticipatedValue(
            Guid projectId, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType)
        {
            // Proceeds when either the value or the type differs; both are then overwritten
            // together.
            if (this.AnticipatedValueType == anticipatedValueType && AnticipatedValue == anticipatedValue) return;

            var previousAnticipatedValue = AnticipatedValue;
            var previousAnticipatedValueType = AnticipatedValueType;
            AnticipatedValue = anticipatedValue;
            AnticipatedValueType = anticipatedValueType;

            // The previous values are passed to the fact, as in the other setters.
            RaiseAnticipatedValueChangedFact(projectId, previousAnticipatedValue, previousAnticipatedValueType);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetHighlight(Guid projectId, Color? highlight)
        {
            if (Highlight == highlight)
                return;

            var previousHighlight = Highlight;
            Highlight = highlight;

            RaiseHighlightChangedFact(projectId, previousHighlight);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetUnderline(Guid projectId, bool underline)
        {
            if (Underline == underline)
                return;

            var previousUnderline = Underline;
            Underline = underline;

            RaiseUnderlineChangedFact(projectId, previousUnderline);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetItalics(Guid projectId, bool italics)
        {
            if (Italics == italics)
                return;

            var previousItalics = Italics;
            Italics = italics;

            RaiseItalicsChangedFact(projectId, previousItalics);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetBold(Guid projectId, bool bold)
        {
            if (Bold == bold)
                return;

            var previousBold = Bold;
            Bold = bold;

            RaiseBoldChangedFact(projectId, previousBold);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void SetHasPrecedingPageBreak(Guid projectId, bool hasPreceedingPageBreak)
        {
            // No previous value is kept, because RaiseHasPrecedingPageBreakChangedFact takes none.
            if (HasPrecedingPageBreak == hasPreceedingPageBreak)
                return;

            HasPrecedingPageBreak = hasPreceedingPageBreak;

            RaiseHasPrecedingPageBreakChangedFact(projectId);

            DomainFacts.Raise(new ShardChanged(this));
        }
        #endregion

        #region IScheduleItemMarginSettignsDeprecated implementation

        /// <summary>
        /// Also called by SetEffectiveParentId, which resets a non-root item to Project.
        /// </summary>
        public void SetApplyMarginToItemType(Guid projectId, ApplyMarginToItemType applyToItemType)
        {
            if (ApplyToItemType == applyToItemType)
                return;

            var previousApplyToMarginType = ApplyToItemType;
            ApplyToItemType = applyToItemType;

            RaiseSpecificApplyMarginToItemTypeChangedChangedFact(projectId, previousApplyToMarginType);

            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Also called by SetEffectiveParentId, which resets a non-root item to ExtraMargin.
        /// </summary>
        public void SetMarginType(Guid projectId, MarginType marginType)
        {
            if (MarginType == marginType)
                return;

            var previousMarginType = MarginType;
            MarginType = marginType;

            RaiseSpecificMarginTypeChangedChangedFact(projectId, previousMarginType);

            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Also called by SetEffectiveParentId, which resets a non-root item to 0.
        /// </summary>
        public void SetMarginValue(Guid projectId, decimal marginValue)
        {
            if (MarginValue == marginValue)
                return;

            var previousMarginValue = MarginValue;
            MarginValue = marginValue;

            RaiseSpecificMarginValueChangedChangedFact(projectId, previousMarginValue);

            DomainFacts.Raise(new ShardChanged(this));
        }

        #endregion

        #region Item Weighting Responsibility

        public void SetItemWeighting(Guid projectId, CostScheduleItemWeighting itemWeighting)
        {
            if (ItemWeighting == itemWeighting)
                return;

            var previousItemWeightingValue = ItemWeighting;
            ItemWeighting = itemWeighting;

            // Runs before the weighting fact, so any allocation facts it raises fire first.
            ProportionallyAllocatePercentage(projectId, itemWeighting);

            RaiseItemWeightingChangedFact(projectId, previousItemWeightingValue);

            DomainFacts.Raise(new ShardChanged(this));
        }

        #endregion

        #region Total Percentage Allocated Responsibility

        /// <summary>
        /// This will set the value of the direct percentage allocated total 
        /// independent of the direct items.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="totalPercentageAllocated"></param>
        public void SetTotalPercentageAllocated(Guid projectId, decimal? totalPercentageAllocated)
        {
            // Also reached from SetDirectPercentageAllocated with the sum of the allocation
            // values, which overwrites any total set directly.
            if (TotalPercentageAllocated == totalPercentageAllocated)
                return;

            var prevTotalPercentageAllocated = TotalPercentageAllocated;
            TotalPercentageAllocated = totalPercentageAllocated;

            RaiseTotalPercentageAllocatedFact(projectId, prevTotalPercentageAllocated);

            DomainFacts.Raise(new ShardChanged(this));
        }

        #endregion

        #region Restore Item State

        public void RestoreFormulaFromPreviousState(Guid projectId,
            IFormulaInfo formulaInfo, string unit,
            CostScheduleItemFormulaChangingPreviousStateDto previousState)
        {
            // A null snapshot returns at once, so even the formula info and unit arguments are
            // ignored.
            if (previousState == null)
            {
                return;
            }

            // A null formula info restores an empty formula. Otherwise SetFormula applies it,
            // which for a summation formula clears the quantity and unit before they are restored
            // below.
            if (formulaInfo == null)
            {
                SetEmptyFormula(projectId, out var _);
            }
            else
            {
                SetFormula(projectId, formulaInfo);
            }

            // The unit is set after the formula, because a summation formula has just cleared it.
            SetUnitInternal(projectId, unit);

            // True when the formula was emptied or is a summation. The quantity is then restored
            // through the validated SetQuantity path.
            var setBySummationFormula = formulaInfo == null || formulaInfo.IsSummationFormula;

            RestoreQuantityFromPreservedState(projectId, previousState.CostScheduleItemQuantityChangingPreviousState,
                setBySummationFormula);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void RestoreQuantityFromPreservedState(Guid projectId,
            CostScheduleItemQuantityChangingPreviousStateDto previousState, bool setBySummationFormula = false)
        {
            // A null snapshot restores nothing.
            if (previousState == null)
                return;

            if (setBySummationFormula)
            {
                // SetQuantity validates a non-null quantity, so it is accepted only when the
                // quantity is editable and Formula is blank, as it is after SetEmptyFormula.
                SetQuantity(projectId, previousState.Quantity, false, out _);
            }
            else
            {
                SetQuantityInternal(projectId, previousState.Quantity, false, out _);
            }

            // The dependent values are restored after the quantity on purpose. A null quantity
            // triggers the clearing cascade, and anything restored before it would be wiped again.
            SetResourceInternal(projectId, previousState.ResourceId);
            SetUnitInternal(projectId, previousState.Unit);

            SetAnticipatedValue(projectId, previousState.AnticipatedValue, previousState.AnticipatedValueType);
            // The internal setter is used so that IsEstimatedQuantityReadOnly cannot block the
            // restore.
            SetEstimatedQuantityInternal(projectId, previousState.EstimatedQuantity);
            SetDurationType(projectId, previousState.DurationType);
            SetDuration(projectId, previousState.Duration);
        }

        #endregion

        #region Direct Allocations Properties

        /// <summary>
        /// When the item weighting is set to direct proportional on an item the percentage allocated is prorated for
        /// all the directly allocated items based on the total percentage allocated divided by the number 
        /// of directly allocated items.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="newItemWeighting"></param>
        private void ProportionallyAllocatePercentage(Guid projectId,
            CostScheduleItemWeighting newItemWeighting)
        {
            // The keys are copied to an array first, so the loop below does not enumerate the
            // dictionary that its calls modify.
            var keys = DirectCostScheduleAllocations.Keys.ToArray();

            // Switching to ItemValue sets every existing entry back to
            // allocated-with-no-percentage. Each entry raises a directly-allocated fact and
            // ShardChanged.
            if (newItemWeighting == CostScheduleItemWeighting.ItemValue)
            {
                foreach (var id in keys)
                {
                    SetDirectAllocatedTo(projectId, id, true);
                }
                return;
            }

            if (newItemWeighting != CostScheduleItemWeighting.ItemValue)
                return;

            if (DirectCostScheduleAllocations.Count == 0)
                return;

            var perItemProportion = TotalPercentageAllocated / DirectCostScheduleAllocations.Count;

            foreach (var allocationToDirectId in keys)
            {
                SetDirectPercentageAllocated(projectId, 
                    allocationToDirectId, perItemProportion, false);
            }
        }

        /// <summary>
        /// This will set the value of the direct percentage allocated per direct group item.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="directId"></param>
        /// <param name="percentageAllocated"></param>
        /// <param name="updateTotal">If true, will also change the value of the CostScheduleItem total percentage allocated.</param>
        public void SetDirectPercentageAllocated(Guid projectId, Guid directId,
            decimal? percentageAllocated, bool updateTotal = true)
        {
            // Three cases. An existing key with the same value returns with no fact. An existing
            // key given null is removed, unlike SetDirectAllocatedTo, which keeps null entries. A
            // new key is added even when its value is null. Example: adding A at 20 when A is
            // absent passes previous null to the fact.
            decimal? prevPercentageAllocated = null;
            if (DirectCostScheduleAllocations.ContainsKey(directId))
            {
                if (DirectCostScheduleAllocations[directId] == percentageAllocated)
                    return;

                // already exists so update
                prevPercentageAllocated = DirectCostScheduleAllocations[directId];
                if (percentageAllocated is decimal dc)
                {
                    DirectCostScheduleAllocations[directId] = dc;
                }
                else
                {
                    DirectCostScheduleAllocations.Remove(directId);
                }
            }
            else
            {
                // doesn't already exists so add
                DirectCostScheduleAllocations.Add(directId, percentageAllocated);
            }

            RaiseDirectPercentageAllocatedChangedFact(projectId, directId, prevPercentageAllocated);

            DomainFacts.Raise(new ShardChanged(this));

            // With updateTotal false, TotalPercentageAllocated keeps its old value.
            if (updateTotal)
                SetTotalPercentageAllocated(projectId, DirectCostScheduleAllocations.Values.SumWithNullCheck());
        }

        #endregion

        #region User Columns

        public void SetUserColumnValue(Guid projectId, Guid columnId, string value)
        {
            // An unknown column id throws ExpertEstimationException and changes nothing.
            if (!UserColumnValues.ContainsKey(columnId))
            {
                throw new ExpertEstimationException("User column does not exist.");
            }
            // There is no equality check, so writing the same value again still raises the fact
            // and ShardChanged.
            var previousValue = UserColumnValues[columnId];
            UserColumnValues[columnId] = value;

            RaiseUserColumnValueChangedFact(projectId, columnId, previousValue);

            DomainFacts.Raise(new ShardChanged(this));
        }
        #endregion

        #region Direct Items Allocations

        /// <summary>
        /// allocated true sets the entry to null, which discards any percentage it held. allocated
        /// false removes the entry if it exists. The fact and ShardChanged are raised in every
        /// case, even when nothing changed, and the total is not recomputed.
        /// </summary>
        public void SetDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId, bool allocated)
        {
            // Item is being allocated to a direct item
            if (allocated)
            {
                // Key already exists in the list so update it, make the new key creation safer
                if (DirectCostScheduleAllocations.ContainsKey(directCostScheduleItemId))
                {
                    DirectCostScheduleAllocations[directCostScheduleItemId] = null;
                }
                else
                {
                    // Not can't already exists in the list so it can be added
                    DirectCostScheduleAllocations.Add(directCostScheduleItemId, null);
                }
            }
            // Item is being removed from direct item allocation
            else
            {
                // Key exists in the list so we can remove it 
                if (DirectCostScheduleAllocations.ContainsKey(directCostScheduleItemId))
                {
                    DirectCostScheduleAllocations.Remove(directCostScheduleItemId);
                }

                // If it already doesn't exists it means no direct allocation was ever 
                // set so don't need to proceed with removing anything
            }

            RaiseDirectlyAllocatedToChangedFact(projectId, directCostScheduleItemId);

            DomainFacts.Raise(new ShardChanged(this));
        }

        public void RemoveDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId)
        {
            // Shorthand for removing the allocation, with the same unconditional fact.
            SetDirectAllocatedTo(projectId, directCostScheduleItemId, false);
        }

        #endregion

        #region Validate Item Behaviours

        /// <summary>
        /// The missing-quantity check runs first, so its message wins even though
        /// IsEstimatedQuantityReadOnly would also be true in that case.
        /// </summary>
        private void ValidateEstimatedQuantityCanBeUpdated()
        {
            if (!Quantity.HasValue)
            {
                throw new ValidationException("Unable to set estimated quantity when quantity is empty");
            }
            if (IsEstimatedQuantityReadOnly)
            {
                throw new ValidationException("Estimated Quantity is read-only");
            }
        }

        private void ValidateQuantityCanBeUpdated()
        {
            // The read-only check runs before the formula check, so a Formula-mode item always
            // gets the read-only message.
            if (IsQuantityReadOnly)
            {
                throw new ValidationException("Quantity is read-only");
            }
            if (Formula.IsNotNullOrWhiteSpace()) // Check does not exist in database as it is set by process (see preconfigured cost schedules)
            {
                throw new ValidationException("Quantity cannot be set when Formula is set");
            }
        }

        private void ValidateResourceCanBeUpdated()
        {
            // With no quantity, a non-blank formula gets the summation message and any other item
            // gets the generic one. Once a quantity is held, every resource id passes.
            if (Formula.IsNotNullOrWhiteSpace() && !Quantity.HasValue)
            {
                throw new ValidationException("Unable to set resource when Formula Summation has been set");
            }
            if (!Quantity.HasValue)
            {
                throw new ValidationException("Unable to set resource when quantity is empty");
            }
        }

        #endregion

    }
}
