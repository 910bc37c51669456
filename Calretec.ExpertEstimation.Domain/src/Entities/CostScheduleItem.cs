/*
 * Defines the abstract base for one line of a cost schedule. It holds the line's numbering, text,
 * quantities, formula, resource, formatting, margin settings, direct-cost allocations, user column
 * values and linked notes. Read-only and eligibility flags are computed from Mode, ItemState,
 * ItemType and Quantity, and the validation methods use those flags to reject edits. Each public
 * setter compares, assigns and then calls an abstract Raise...Fact hook with the prior value.
 * Quantity and formula setters hand back snapshots of the quantity-related fields that the Restore
 * methods later replay, and clearing the quantity cascades into resource, state, estimated
 * quantity and duration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Newtonsoft.Json;

using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.Validation;

using System.Windows.Media;

namespace Calretec.ExpertEstimation.Domain.Entities {
	/// <summary>
	/// Derived types supply Mode, ScheduleType and the Raise...Fact hooks that the setters here
	/// call after each change.
	/// </summary>
	public abstract class CostScheduleItem : Entity, ICostScheduleItem, IScheduleItemMarginSettigs, IManageItemNoteLinks
		                                         {
		/// <summary>
		/// Creates a fresh item that is contributing and unfinished, with duration counted in days.
		/// It gets a new cost estimate in the given mode and representation, plus empty allocation,
		/// user column and note collections. Quantity, margins and formatting keep their type
		/// defaults, so Quantity starts null.
		/// </summary>
		protected CostScheduleItem(int lineNumber, CostEstimateCalculationMode estimateMode, EstimateRepresents estimateRepresents) {
			LineNumber = lineNumber;
			ItemType = CostScheduleItemType.Contributing;
			ItemState = CostScheduleItemState.Unfinished;
			DurationType = DurationPeriodLength.Day;
			CostEstimate = new CostEstimate(estimateMode, estimateRepresents);
			DirectCostScheduleAllocations = new Dictionary<Guid, Decimal?>();
			UserColumnValues = new Dictionary<Guid, String>();
			_linkedItemNoteIds = new List<Guid>();
		}

		/// <summary>
		/// Rebuilds an item from stored values by assigning properties directly, so no change facts
		/// are raised. Null allocation or user column dictionaries become empty ones, and the
		/// Quantity and EstimatedQuantity setters still turn 0 into null. Linked note ids are not
		/// taken here; the field initializer leaves that list empty.
		/// </summary>
		protected CostScheduleItem(int lineNumber, string itemNumber, String description, String formula,
			Decimal? quantity, String resourceName, String unit, bool excludedFromProject,
			CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate, IUpdatableCostEstimate costEstimate,
			CostScheduleItemWeighting itemWeighting, decimal? totalPercentageAllocated, IDictionary<Guid, Decimal?> directCostScheduleAllocations, Guid parentId,
			Guid effectiveParentId, Decimal? estimatedQuantity, IDictionary<Guid, String> userColumnValues, Color? highlight, bool underline,
			bool italics, bool bold, ApplyMarginToItemType applyToItemType, MarginType marginType, decimal marginValue,
			bool isQuoted, DurationPeriodLength durationType, decimal? duration, bool hasPreceedingPageBreak) {
			LineNumber = lineNumber;
			ItemNumber = itemNumber;
			Description = description;
			Formula = formula;
			Quantity = quantity;
			EstimatedQuantity = estimatedQuantity;
			ResourceName = resourceName;
			Unit = unit;
			ExcludedFromProject = excludedFromProject;
			ItemType = itemType;
			ItemState = itemState;
			LockedSellRate = lockedSellRate;
			CostEstimate = costEstimate;
			ParentId = parentId;
			EffectiveParentId = effectiveParentId;
			ItemWeighting = itemWeighting;
			TotalPercentageAllocated = totalPercentageAllocated;
			DirectCostScheduleAllocations = directCostScheduleAllocations ?? new Dictionary<Guid, decimal?>();
			UserColumnValues = userColumnValues ?? new Dictionary<Guid, String>();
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
			HasPreceedingPageBreak = hasPreceedingPageBreak;
		}

		/// <summary>
		/// Mode drives most of the computed flags below. It is serialized under "M" like the other
		/// short keys, so renaming any key changes the JSON shape that stored items must match.
		/// </summary>
		[JsonProperty("M")]
		public abstract CostScheduleItemMode Mode { get; }

		[JsonIgnore]
		public bool IsQuantityReadOnly {
            get
            {
                // A Standard item is read-only once Finished or Provisional and editable while
                // Unfinished. TextOnly and Formula items are read-only in any state. Formula items
                // get their quantity through SetQuantityAffectingFormula or
                // SetQuantityFromCalculation, which skip this check.
                return (Mode == CostScheduleItemMode.TextOnly || Mode == CostScheduleItemMode.Formula) ? true :
                       (Mode == CostScheduleItemMode.Standard && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional))
                           ? true
                           : false;
            }
		}
		[JsonIgnore]
		public bool IsEstimatedQuantityReadOnly {
			get {
			    // The field is editable only when the item has a quantity, is not TextOnly, and is
			    // either not contributing or still Unfinished. Example: a Standard, Contributing
			    // item with Quantity 5 in state Provisional is read-only. The same item with an
			    // ItemType other than Contributing is editable whatever its state.
			    return (Quantity.HasValue && !IsNonContributingFormula && Mode != CostScheduleItemMode.TextOnly) ?
                    (IsContributingItem && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional))
                    ? true : false : true;
			}
		}
        /// <summary>
        /// Uses the same rule as IsEstimatedQuantityReadOnly, so duration and estimated quantity
        /// are locked and unlocked together.
        /// </summary>
        [JsonIgnore]
        public bool IsDurationReadOnly
        {
            get
            {
                return (Quantity.HasValue && !IsNonContributingFormula && Mode != CostScheduleItemMode.TextOnly) ?
                    (IsContributingItem && (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional))
                    ? true : false : true;
            }
        }

		[JsonIgnore]
		public bool IsEligibleForProrata {
			get {
				return CostEstimate.EstimateRepresents == EstimateRepresents.Total &&
#pragma warning disable 612
					   CostEstimate.Lines.AtLeastOne(l => l.IsEligibleForProrata) &&
#pragma warning restore 612
					   Quantity.HasValue && Quantity.Value != 0.0m;
			}
		}

		/// <summary>
		/// An item whose effective parent is Guid.Empty counts as a root. SetEffectiveParentId uses
		/// this to decide whether the item may keep its own margin settings.
		/// </summary>
		[JsonIgnore]
		public bool IsRoot {
			get { return EffectiveParentId == Guid.Empty; }
		}

        /// <summary>
        /// The item type must be Contributing, and the item must be either Standard or a formula
        /// that carries its own quantity. A summing formula without a quantity never contributes.
        /// </summary>
        [JsonIgnore]
		public bool IsContributingItem {
			get {
                return ItemType == CostScheduleItemType.Contributing && (
                    Mode == CostScheduleItemMode.Standard ||
                    IsContributingFormula
                );
			}
		}

        /// <summary>
        /// A summarised formula without a quantity only sums other lines and adds nothing itself.
        /// IsContributingFormula is its calvetro complement within SummarisedFormula mode.
        /// </summary>
        [JsonIgnore]
        public bool IsNonContributingFormula
        {
		    get
		    {
		        return Mode == CostScheduleItemMode.Formula && !Quantity.HasValue;
		    }
        }

	    /// <summary>
	    /// The Quantity setter turns 0 into null, so a formula whose quantity was set to 0 counts
	    /// as non-contributing.
	    /// </summary>
	    [JsonIgnore]
	    public bool IsContributingFormula
	    {
	        get
	        {
	            return Mode == CostScheduleItemMode.Formula && Quantity.HasValue;
	        }
	    }

        /// <summary>
        /// Estimate fields are editable (false) only for a Standard item, or a formula with a
        /// quantity, that is neither Finished nor Provisional. Example: an Unfinished formula with
        /// Quantity 12 is editable. The same formula with no quantity, or a TextOnly item, is
        /// read-only.
        /// </summary>
        [JsonIgnore]
		public bool AreEstimateFieldsReadOnly {
			get {
                return
                    (!IsNonContributingFormula && (Mode == CostScheduleItemMode.Standard || IsContributingFormula) && ItemState != CostScheduleItemState.Finished) &&
                    ItemState != CostScheduleItemState.Provisional
                    ? false : true;
			}
		}

        /// <summary>
        /// A formula line locks its formula only once it is Finished or Provisional and has a
        /// quantity, so a summing formula stays editable in any state. A Standard line locks in the
        /// same two states, and a TextOnly line is locked throughout.
        /// </summary>
        [JsonIgnore]
        public bool IsFormulaReadOnly
        {
            get
            {
                return (Mode == CostScheduleItemMode.TextOnly || (Mode == CostScheduleItemMode.Standard &&
                    (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional)) ||
                    (Mode == CostScheduleItemMode.Formula && 
                     (ItemState == CostScheduleItemState.Finished || ItemState == CostScheduleItemState.Provisional) && Quantity.IsNotNullOrZero())
                    ) ? true : false;
            }
        }

		/// <summary>
		/// LineNumber and LockedSellRate have public setters that raise no fact, unlike the other
		/// stored fields, which change only through the Set methods.
		/// </summary>
		[JsonProperty("LN")]
		public int LineNumber { get; set; }

		[JsonProperty("IN")]
		public String ItemNumber { get; protected set; }

		[JsonProperty("D")]
		public String Description { get; protected set; }

	    [JsonProperty("F")]
		public String Formula { get; protected set; }

        /// <summary>
        /// Zero is never stored because the setter maps 0 to null. So Quantity.HasValue means a
        /// non-zero quantity, and each HasValue check in this class treats 0 as empty.
        /// </summary>
        [Number(true)]
		[JsonProperty("Q")]
		public Decimal? Quantity {
			get { return _quantity; }
			protected set { _quantity = (value == 0 ? null : value); }}

        /// <summary>
        /// Follows the same 0-to-null rule as Quantity. SetEstimatedQuantityInternal compares
        /// against the stored value, which is null after a 0 was assigned.
        /// </summary>
        [Number(true)]
		[JsonProperty("EQ")]
		public Decimal? EstimatedQuantity {
			get { return _estimatedQuantity; }
			protected set { _estimatedQuantity = (value == 0 ? null : value); }}

		[JsonProperty("RN")]
		public String ResourceName { get; protected set; }

		[JsonProperty("U")]
		public String Unit { get; protected set; }

		[JsonProperty("EFP")]
		public bool ExcludedFromProject { get; protected set; }

		[JsonProperty("IT")]
		public CostScheduleItemType ItemType { get; protected set; }

		[JsonProperty("IS")]
		public CostScheduleItemState ItemState { get; protected set; }

		[JsonProperty("LSR")]
		public Decimal? LockedSellRate { get; set; }

		[JsonProperty("CE")]
		public IUpdatableCostEstimate CostEstimate { get; protected set; }

		[JsonProperty("IW")]
		public CostScheduleItemWeighting ItemWeighting { get; protected set; }

		[JsonProperty("TPA")]
		public Decimal? TotalPercentageAllocated { get; protected set; }

		[JsonProperty("PID")]
		public Guid ParentId { get; protected set; }

		[JsonProperty("EPID")]
		public Guid EffectiveParentId { get; protected set; }

		/// <summary>
		/// Maps each direct cost schedule item id to the percentage allocated to it.
		/// SetDirectAllocatedTo stores null values, and SetDirectPercentageAllocated stores entered
		/// percentages.
		/// </summary>
		[JsonProperty("DCSA")]
		public IDictionary<Guid, Decimal?> DirectCostScheduleAllocations { get; protected set; }

		/// <summary>
		/// SetUserColumnValue only updates keys that are already present, so the columns come from
		/// the dictionary passed to the constructor.
		/// </summary>
		[JsonProperty("UCV")]
        public IDictionary<Guid, String> UserColumnValues { get; protected set; }

		[JsonProperty("HC")]
		public Color? Highlight { get; protected set; }

		[JsonProperty("UL")]
		public bool Underline { get; protected set; }

		[JsonProperty("I")]
		public bool Italics { get; protected set; }

		[JsonProperty("B")]
		public bool Bold { get; protected set; }

        [JsonProperty("HPB")]
        public bool HasPreceedingPageBreak { get; protected set; }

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
		/// Exposes the private list as a read-only sequence. Changes go through AddItemNoteLink and
		/// RemoveItemNoteLink, which keep the list free of duplicates.
		/// </summary>
		[JsonProperty("NOTES")]
        public IEnumerable<Guid> LinkedItemNoteIds { get { return _linkedItemNoteIds; } }

        [JsonIgnore]
		public String FormulaError { get; private set; }

		/// <summary>
		/// Protected but still serialized under "ST", because Newtonsoft.Json includes non-public
		/// members that carry JsonProperty.
		/// </summary>
		[JsonProperty("ST")]
		protected abstract ScheduledCalculationType ScheduleType {
			get;
		}

        /// <summary>
        /// A duplicate id returns false without raising a fact. On success the fact receives this
        /// item's Id alongside the note id.
        /// </summary>
        public bool AddItemNoteLink(Guid projectId, Guid itemNoteId)
        {
            if (_linkedItemNoteIds.Contains(itemNoteId))
                return false;

            _linkedItemNoteIds.Add(itemNoteId);
            RaiseItemNoteLinkedFact(projectId, Id, itemNoteId);
            return true;
        }

        public bool RemoveItemNoteLink(Guid projectId, Guid itemNoteId)
        {
            // Remove runs only after Contains succeeds, so an id that is not linked returns false
            // and raises no fact.
            bool success = _linkedItemNoteIds.Contains(itemNoteId) && _linkedItemNoteIds.Remove(itemNoteId);
            if (success)
                RaiseItemNoteUnLinkedFact(projectId, Id, itemNoteId);

            return success;
        }

		/// <summary>
		/// Passing ignoreItemState lets Unfinished items count; an item excluded from the project
		/// is left out either way. IsIncluded below is the same test with ignoreItemState false.
		/// </summary>
		public virtual bool IsIncludedInCalulations(bool ignoreItemState) {
			return (ignoreItemState || ItemState != CostScheduleItemState.Unfinished) && !ExcludedFromProject;
		}

        [JsonIgnore]
        public virtual bool IsIncluded
        {
			get { return ItemState != CostScheduleItemState.Unfinished && !ExcludedFromProject; }
		}

		/// <summary>
		/// The map is keyed by parent id, so a TextOnly item is a header only when the map has a
		/// key for its Id, even if that key holds an empty array.
		/// </summary>
		public bool IsHeaderItem(IDictionary<Guid, ICostScheduleItem[]> itemsByParentId) {
			return Mode == CostScheduleItemMode.TextOnly && itemsByParentId.ContainsKey(Id);
		}

		#region Mutators

		/// <summary>
		/// The simple setters in this region share one pattern: return if the value is unchanged,
		/// keep the previous value, assign, then raise the fact with that previous value. Calls
		/// that change nothing therefore produce no fact.
		/// </summary>
		public void SetItemNumber(Guid projectId, String itemNumber) {
			if(ItemNumber == itemNumber) return;
			var previousItemNumber = ItemNumber;
			ItemNumber = itemNumber;
			RaiseItemNumberChangedFact(projectId, previousItemNumber);
		}

		public void SetDescription(Guid projectId, String description) {
			if(Description == description) return;
			var previousDescription = Description;
			Description = description;
			RaiseDescriptionChangedFact(projectId, previousDescription);
		}


		/// <summary>
		/// Only a non-blank name is validated, and validation requires a quantity. Null or
		/// whitespace clears the resource without checks.
		/// </summary>
		public void SetResource(Guid projectId, String resourceName) {
		    if (resourceName.IsNotNullOrWhiteSpace())
		    {
		        ValidateResourceNameCanBeUpdated();
		    }
			SetResourceInternal(projectId, resourceName);
		}
		/// <summary>
		/// Skips validation, so the quantity and restore paths can clear or restore the resource
		/// whatever the item's state.
		/// </summary>
		protected void SetResourceInternal ( Guid projectId, String resourceName )
		{
			if ( ResourceName == resourceName ) return;
			var previousResourceName = ResourceName;
			ResourceName = resourceName;
			RaiseResourceChangedFact ( projectId, previousResourceName );
		}

		public void SetUnit(Guid projectId, String unit) {
			SetUnitInternal ( projectId, unit );
		}
		protected void SetUnitInternal ( Guid projectId, String unit )
		{
			if ( Unit == unit ) return;
			var previousUnit = Unit;
			Unit = unit;
			RaiseUnitChangedFact ( projectId, previousUnit );
		}

		public void SetExcludedFromProject(Guid projectId, bool excludedFromProject) {
			if(ExcludedFromProject == excludedFromProject) return;
			var previouslyExcluded = ExcludedFromProject;
			ExcludedFromProject = excludedFromProject;
			RaiseExcludedFromProjectChangedFact(projectId, previouslyExcluded);
		}

		public void SetFormula(Guid projectId, IFormulaInfo formulaInfo)
		{
            // A null formulaInfo blanks the formula directly, with no fact and no change to
            // quantity or unit. RestoreFormulaFromPreviousState uses SetEmptyFormula instead when
            // it needs a fact.
            if (formulaInfo == null)
            {
                Formula = string.Empty;
                return;
            }
		    if (formulaInfo.Text == Formula) return;
            var previousState = new CostScheduleItemFormulaChangingPreviousState()
            {
                Id = Id,
                Formula = Formula,
                CostScheduleItemQuantityChangingPreviousState = new CostScheduleItemQuantityChangingPreviousState()
                {
                    Id = Id,
                    Quantity = Quantity,
                    EstimatedQuantity = EstimatedQuantity,
                    ResourceName = ResourceName,
                    Unit = Unit,
                    DurationType = DurationType,
                    Duration = Duration
                }
            };

            // Whitespace-only text is stored as an empty formula.
            Formula = formulaInfo.Text.IsNullOrWhiteSpace() ? string.Empty : formulaInfo.Text;
            // For a summation formula the item's own quantity and unit are cleared. Going through
            // SetQuantityInternal, rather than assigning Quantity, also clears resource, estimated
            // quantity and duration and resets the duration type to Day, each with its own fact.
            // This cascade runs only when a quantity was set.
            if (formulaInfo.IsSummationFormula)
            {
                CostScheduleItemQuantityChangingPreviousState previousQuantityState;
                SetQuantityInternal(projectId, null, false, out previousQuantityState);
                SetUnitInternal(projectId, null);
                previousState.CostScheduleItemQuantityChangingPreviousState = previousQuantityState;
            }
            RaiseFormulaChangedFact(projectId, previousState.Formula, formulaInfo.IsSummationFormula);
        }

        /// <summary>
        /// Sets a summation formula supplied as text. previousState stays null when the formula is
        /// unchanged, so callers must check it before restoring. Otherwise it records the formula,
        /// the unit and the quantity snapshot taken before clearing.
        /// </summary>
        public void SetSummaryFormula(Guid projectId, String formula, out CostScheduleItemFormulaChangingPreviousState previousState)
        {
            previousState = null;
            if (Formula == formula) return;

            previousState = new CostScheduleItemFormulaChangingPreviousState()
            {
                Id = Id,
                Formula = Formula,
                Unit = Unit
            };
            // Quantity and unit are cleared before the formula is assigned, so the dependent facts
            // are raised ahead of the formula fact, which is flagged as a summation.
            CostScheduleItemQuantityChangingPreviousState previousQuantityState;
            SetQuantityInternal(projectId, null, false, out previousQuantityState);
            previousState.CostScheduleItemQuantityChangingPreviousState = previousQuantityState;
            SetUnitInternal(projectId, null);
            // Unlike SetFormula, the text is stored as given, without turning whitespace into an
            // empty formula.
            Formula = formula;
            RaiseFormulaChangedFact(projectId, previousState.Formula, true);
        }

        /// <summary>
        /// Assigns the formula and raises a fact with isSummation left false, so it serves only
        /// non-summation changes.
        /// </summary>
        private void SetFormulaInternal(Guid projectId, String formula, CostScheduleItemFormulaChangingPreviousState previousState, CostScheduleItemMode previousMode)
        {
            Formula = formula;
            RaiseFormulaChangedFact(projectId, previousState.Formula);
        }

        /// <summary>
        /// Blanks the formula and raises a fact, but leaves quantity, unit and resource untouched.
        /// previousState is null when the formula was already blank.
        /// </summary>
        public void SetEmptyFormula(Guid projectId, out CostScheduleItemFormulaChangingPreviousState previousState)
        {
            previousState = null;
            if (Formula.IsNullOrWhiteSpace()) return;

            previousState = new CostScheduleItemFormulaChangingPreviousState()
            {
                Id = Id,
                Formula = Formula
            };

            var previousMode = Mode;
            SetFormulaInternal(projectId, string.Empty, previousState, previousMode);
        }

        /// <summary>
        /// Sets a formula that yields a quantity. The quantity goes in first through
        /// SetQuantityInternal, skipping ValidateQuantityCanBeUpdated, which would reject a
        /// quantity for Formula items or whenever a formula is set. When the formula text is the
        /// same, nothing changes and previousState is null, even if the quantity differs.
        /// </summary>
        public void SetQuantityAffectingFormula(Guid projectId, String formula, Decimal? quantity, out CostScheduleItemFormulaChangingPreviousState previousState)
        {
            previousState = null;
            if (Formula == formula) return;

            previousState = new CostScheduleItemFormulaChangingPreviousState()
            {
                Id = Id,
                Formula = Formula
            };


            var previousMode = Mode;
            CostScheduleItemQuantityChangingPreviousState previousQuantityState;
            // A null or zero quantity here also clears resource, estimated quantity and duration,
            // as in SetQuantityInternal.
            SetQuantityInternal(projectId, quantity, false, out previousQuantityState);
            previousState.CostScheduleItemQuantityChangingPreviousState = previousQuantityState;

            SetFormulaInternal(projectId, formula, previousState, previousMode);
        }

		/// <summary>
		/// Public entry for user edits. A non-null quantity must pass ValidateQuantityCanBeUpdated,
		/// which throws for read-only items or when a formula is set; null clears the quantity
		/// without checks. A value of 0 counts as non-null for validation and is then stored as
		/// null.
		/// </summary>
		public void SetQuantity ( Guid projectId, Decimal? quantity, bool ineligibleCostEstimateLinesExist, out CostScheduleItemQuantityChangingPreviousState previousState )
		{
			if ( quantity.HasValue )
			{
				ValidateQuantityCanBeUpdated ();
			}
			SetQuantityInternal ( projectId, quantity, ineligibleCostEstimateLinesExist, out previousState );
		}

	    /// <summary>
	    /// The snapshot is taken before the equality check, so previousState is never null, even
	    /// when nothing changes. Callers can hand it straight to RestoreQuantityFromPreservedState.
	    /// </summary>
	    protected internal void SetQuantityInternal ( Guid projectId, Decimal? quantity, bool ineligibleCostEstimateLinesExist, out CostScheduleItemQuantityChangingPreviousState previousState )
	    {
	        previousState = new CostScheduleItemQuantityChangingPreviousState ()
	        {
	            Id = Id,
	            Quantity = Quantity,
	            ResourceName = ResourceName,
	            Unit = Unit,
	            EstimatedQuantity = EstimatedQuantity,
	            DurationType = DurationType,
	            Duration = Duration,
	        };

	        if (Quantity == quantity) return;

	        // Clearing the quantity also clears the fields that depend on it, each raising its own
	        // fact before the quantity fact below. Quantity is nulled first, so
	        // IsContributingFormula is already false when SetItemState runs. As a result only an
	        // item whose Mode is Standard is reset to Unfinished; other items keep their state.
	        if ( quantity.IsNullOrZero () )
	        {
	            Quantity = null;
	            SetResourceInternal ( projectId, null );
	            SetItemState ( projectId, CostScheduleItemState.Unfinished );
	            SetEstimatedQuantityInternal ( projectId, null );
	            SetDurationType ( projectId, DurationPeriodLength.Day );
	            SetDuration ( projectId, null );
	        }
	        else
	        {
	            Quantity = quantity;
	        }

            // The fact carries the quantity held before this call, taken from the snapshot, plus
            // the caller's flag about ineligible estimate lines.
            RaiseQuantityChangedFact(projectId, previousState.Quantity, ineligibleCostEstimateLinesExist);
	    }

		/// <summary>
		/// Used for quantities computed elsewhere. There is no validation and the snapshot is
		/// discarded, so this change cannot be restored through its result.
		/// </summary>
		public void SetQuantityFromCalculation ( Guid projectId, Decimal? quantity, bool ineligibleCostEstimateLinesExist )
		{
			CostScheduleItemQuantityChangingPreviousState previousState;
			SetQuantityInternal ( projectId, quantity, ineligibleCostEstimateLinesExist, out previousState );
		}

		/// <summary>
		/// Non-null values must pass ValidateEstimatedQuantityCanBeUpdated, which needs a quantity
		/// and an editable field. Null clears the value without checks.
		/// </summary>
		public void SetEstimatedQuantity(Guid projectId, Decimal? estimatedQuantity) {
			if(estimatedQuantity.HasValue) {
				ValidateEstimatedQuantityCanBeUpdated();
			}
			SetEstimatedQuantityInternal(projectId, estimatedQuantity);
		}

		/// <summary>
		/// Unvalidated path used when a quantity is cleared or restored.
		/// </summary>
		private void SetEstimatedQuantityInternal(Guid projectId, Decimal? estimatedQuantity) {
			if(EstimatedQuantity == estimatedQuantity) return;
			var previousEstimatedQuantity = EstimatedQuantity;
			EstimatedQuantity = estimatedQuantity;
			RaiseEstimatedQuantityChangedFact(projectId, previousEstimatedQuantity);
		}

		/// <summary>
		/// ItemType feeds IsContributingItem, so changing it can switch estimated quantity and
		/// duration between editable and read-only.
		/// </summary>
		public void SetItemType ( Guid projectId, CostScheduleItemType itemType ) {
			if(ItemType == itemType) return;
			var previousItemType = ItemType;
			ItemType = itemType;
			RaiseItemTypeChangedFact(projectId, previousItemType);
		}

		public void SetItemState ( Guid projectId, CostScheduleItemState itemState ) {
			if(ItemState == itemState) return;
		    // Only a Standard item or a formula with its own quantity has a state. For any other
		    // item the call is ignored with no fact.
		    if (Mode != CostScheduleItemMode.Standard && !IsContributingFormula) return;

            var previousItemState = ItemState;
			ItemState = itemState;
			RaiseItemStateChangedFact(projectId, previousItemState);

		}
        public void SetDuration(Guid projectId, decimal? duration)
        {
            if (Duration == duration) return;
            var previousDuration = Duration;
            Duration = duration;
            RaiseDurationChangedFact(projectId, previousDuration);
        }

        public void SetDurationType(Guid projectId, DurationPeriodLength durationType)
        {
            if (DurationType == durationType) return;
            var previousDurationType = DurationType;
            DurationType = durationType;
            RaiseDurationTypeChangedFact(projectId, previousDurationType);
        }

		/// <summary>
		/// The fact is raised even when the parent is unchanged. A non-root item has its margin
		/// reset to 0, ApplyMarginToItemType.Project and Percentage, so only root items carry margins.
		/// </summary>
		public void SetEffectiveParentId(Guid projectId, Guid effectiveParentId) {
			var previousParentId = EffectiveParentId;
			EffectiveParentId = effectiveParentId;
			RaiseEffectiveParentIdChangedFact(projectId, previousParentId);

			// Each reset setter raises a fact only when its value differs, so a child already at
			// 0, Project and ExtraMargin raises just the parent fact. A root keeps its margin
			// untouched.
			if ( !IsRoot )
			{
				SetMarginValue ( projectId, 0 );
				SetApplyMarginToItemType ( projectId, ApplyMarginToItemType.Project );
				SetMarginType ( projectId, MarginType.ExtraMargin );
			}
		}

		/// <summary>
		/// Returns the value held before the call in both branches, so the caller gets the prior
		/// IsQuoted whether or not it changed.
		/// </summary>
		public bool SetIsQuoted(Guid projectId, bool isQuoted) {
			if (IsQuoted == isQuoted) return IsQuoted;
			var existingValue = IsQuoted;
			IsQuoted = isQuoted;
			RaiseIsQuotedChangedFact(projectId, existingValue);
			return existingValue;
		}

		/// <summary>
		/// There is no equality check, so the parent fact is raised even when the id is the same.
		/// </summary>
		public void SetParentId(Guid projectId, Guid parentId) {
			var previousParentId = ParentId;
			ParentId = parentId;
			RaiseParentIdChangedFact(projectId, previousParentId);
		}

		public void SetHighlight(Guid projectId, Color? highlight) {
			if(Highlight == highlight) return;
			var previousHighlight = Highlight;
			Highlight = highlight;
			RaiseHighlightChangedFact(projectId, previousHighlight);
		}

		public void SetUnderline(Guid projectId, bool underline) {
			if(Underline == underline) return;
			var previousUnderline = Underline;
			Underline = underline;
			RaiseUnderlineChangedFact(projectId, previousUnderline);
		}

		public void SetItalics(Guid projectId, bool italics) {
			if(Italics == italics) return;
			var previousItalics = Italics;
			Italics = italics;
			RaiseItalicsChangedFact(projectId, previousItalics);
		}

		public void SetBold(Guid projectId, bool bold) {
			if(Bold == bold) return;
			var previousBold = Bold;
			Bold = bold;
			RaiseBoldChangedFact(projectId, previousBold);
		}

        /// <summary>
        /// The fact carries no previous value; since it is a bool, the previous value is the
        /// opposite of the current one.
        /// </summary>
        public void SetHasPreceedingPageBreak(Guid projectId, bool hasPreceedingPageBreak)
        {
            if (HasPreceedingPageBreak == hasPreceedingPageBreak) return;
            HasPreceedingPageBreak = hasPreceedingPageBreak;
		    RaiseHasPreceedingPageBreakChangedFact(projectId);
        }

		/// <summary>
		/// SetEffectiveParentId calls this and the next two margin setters to reset items that are
		/// not roots.
		/// </summary>
		public void SetApplyMarginToItemType ( Guid projectId, ApplyMarginToItemType applyToItemType )
		{
			if ( ApplyToItemType == applyToItemType ) return;
			var previousApplyToItemType = ApplyToItemType;
			ApplyToItemType = applyToItemType;
			RaiseSpecificApplyMarginToItemTypeChangedChangedFact ( projectId, previousApplyToItemType );
		}

		public void SetMarginType ( Guid projectId, MarginType marginType )
		{
			if ( MarginType == marginType ) return;
			var previousMarginType = MarginType;
			MarginType = marginType;
			RaiseSpecificMarginTypeChangedChangedFact ( projectId, previousMarginType  );
		}

		public void SetMarginValue ( Guid projectId, decimal marginValue )
		{
			if ( MarginValue == marginValue ) return;
			var previousMarginvalue = MarginValue;
			MarginValue = marginValue;
			RaiseSpecificMarginValueChangedChangedFact ( projectId, previousMarginvalue );
		}

		/// <summary>
		/// Replaces all estimate lines from DTOs. It sets the representation, removes the lines,
		/// sets the mode, then inserts the lines in ascending LineNumber order; OrderBy is stable,
		/// so equal numbers keep input order. The reset fact follows, and the prorata fact comes
		/// last because IsEligibleForProrata depends on the new lines and representation.
		/// </summary>
		public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, EstimateRepresents estimateRepresents,
		                                   ICollection<CostEstimateLineDto> lines)    {
		    this.CostEstimate.EstimateRepresents = estimateRepresents;
			CostEstimate.RemoveAllLines(projectId);
			CostEstimate.SetMode(mode);

			foreach(var line in lines.OrderBy(l => l.LineNumber)) {
				CostEstimate.InsertLine(projectId, line.Id, line.LineNumber, line.Name, line.Quantity, line.Production,
                    line.Number, line.ResourceName, line.MatrixItemIdentifier, line.Formula, line.IsExcluded, line.Highlight, line.IsBold, line.IsUnderline, line.IsItalics, line.Tags);
			}

			RaiseCostEstimateResetFact(projectId);

#pragma warning disable 612
			RaiseEligibleForProRataChangedFact(projectId, IsEligibleForProrata);
#pragma warning restore 612
		}

        /// <summary>
        /// Follows the same sequence as the DTO overload, but inserts the given line objects
        /// instead of building lines from their fields.
        /// </summary>
        public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, EstimateRepresents estimateRepresents,
            ICollection<CostEstimateLine> lines)
        {
            this.CostEstimate.EstimateRepresents = estimateRepresents;
            CostEstimate.RemoveAllLines(projectId);
            CostEstimate.SetMode(mode);
            
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                CostEstimate.InsertLine(projectId, line);
            }

            RaiseCostEstimateResetFact(projectId);

#pragma warning disable 612
            RaiseEligibleForProRataChangedFact(projectId, IsEligibleForProrata);
#pragma warning restore 612
        }

		/// <summary>
		/// Weighting is assigned before the allocations are redistributed, so the per-direct facts
		/// from that step come before the weighting fact.
		/// </summary>
		public void SetItemWeighting(Guid projectId, CostScheduleItemWeighting itemWeighting) {
			if(ItemWeighting == itemWeighting) return;

			var previousItemWeighting = ItemWeighting;
			ItemWeighting = itemWeighting;
			ProportionallyAllocatePercentage(projectId, itemWeighting);
			RaiseItemWeightingChangedFact(projectId, previousItemWeighting);
		}

		/// <summary>
		/// SetDirectPercentageAllocated calls this with the recomputed sum; an unchanged total
		/// raises nothing.
		/// </summary>
		public void SetTotalPercentageAllocated(Guid projectId, Decimal? totalPercentageAllocated) {
			if(TotalPercentageAllocated == totalPercentageAllocated) return;
			var previousTotalPercentageAllocated = TotalPercentageAllocated;
			TotalPercentageAllocated = totalPercentageAllocated;
			RaiseTotalPercentageAllocatedFact(projectId, previousTotalPercentageAllocated);
		}

		/// <summary>
		/// Replays a formula change. A null formulaInfo becomes an empty formula through
		/// SetEmptyFormula, so a fact is raised. The unit is then restored explicitly because a
		/// summation formula clears it, and the quantity snapshot is replayed. A null
		/// previousState, as returned for an unchanged formula, makes this a no-op.
		/// </summary>
		public void RestoreFormulaFromPreviousState(Guid projectId, IFormulaInfo formulaInfo, string unit, CostScheduleItemFormulaChangingPreviousState previousState)
		{
            if (previousState == null) return;

            if (formulaInfo == null)
            {
                CostScheduleItemFormulaChangingPreviousState emptyFormulaState;
                SetEmptyFormula(projectId, out emptyFormulaState);
            }
            else
            {
                SetFormula(projectId, formulaInfo);
            }
            SetUnitInternal(projectId, unit);
            
            // With no formula or a summation formula, the quantity goes through the validated
            // SetQuantity path, so a non-null quantity must pass ValidateQuantityCanBeUpdated
            // against the formula just restored. A quantity-producing formula uses the unvalidated
            // path.
            bool setBySummationFormula = formulaInfo == null || formulaInfo.IsSummationFormula;
            RestoreQuantityFromPreservedState(projectId, previousState.CostScheduleItemQuantityChangingPreviousState, setBySummationFormula);
		}

	    /// <summary>
	    /// Quantity is restored first because setting it to null clears resource, estimated
	    /// quantity and duration. The calls after it then write the snapshot values back over those
	    /// cleared fields, each raising a fact only where the value differs.
	    /// </summary>
	    public void RestoreQuantityFromPreservedState(Guid projectId, CostScheduleItemQuantityChangingPreviousState previousState, bool setBySummationFormula = false)
	    {
	        if (previousState == null) return;
	        CostScheduleItemQuantityChangingPreviousState field;
	        if (setBySummationFormula) SetQuantity(projectId, previousState.Quantity, false, out field);
	        else SetQuantityInternal(projectId, previousState.Quantity, false, out field);
	        SetResourceInternal(projectId, previousState.ResourceName);
	        SetUnitInternal(projectId, previousState.Unit);
	        SetEstimatedQuantityInternal(projectId, previousState.EstimatedQuantity);
	        SetDurationType(projectId, previousState.DurationType);
	        SetDuration(projectId, previousState.Duration);
	    }


		/// <summary>
		/// Example for ItemValue: a TotalPercentageAllocated of 60 with three directs gives each
		/// 20. updateTotal is false, so the total stays 60. EnteredPercentage instead keeps every
		/// direct but sets each value to null through SetDirectAllocatedTo.
		/// </summary>
		private void ProportionallyAllocatePercentage(Guid projectId, CostScheduleItemWeighting newItemWeighting) {
			// Keys are copied to an array because the setters called in the loops can modify the
			// dictionary, and enumerating Keys while the dictionary changes can throw.
			var existingDirectItems = DirectCostScheduleAllocations.Keys.ToArray();
			switch(newItemWeighting) {
				case CostScheduleItemWeighting.ItemValue:
					// The Count check avoids dividing by zero when nothing is allocated.
					if(DirectCostScheduleAllocations.Count != 0) {
						var newPercentageAllocated = TotalPercentageAllocated / (decimal)DirectCostScheduleAllocations.Count;

						foreach(var directId in existingDirectItems) {
							SetDirectPercentageAllocated(projectId, directId, newPercentageAllocated, false);
						}
					}
					break;
				case CostScheduleItemWeighting.EnteredPercentage:
					foreach(var directId in existingDirectItems) {
						SetDirectAllocatedTo(projectId, directId, allocated: true);
					}
					break;
			}
		}

		/// <summary>
		/// For an existing key, an unchanged value returns early, a new value replaces the old one
		/// and null removes the entry. A missing key is added even when the value is null, and the
		/// fact's previous value is then null. With updateTotal true, the total is recomputed from
		/// all values through SetTotalPercentageAllocated.
		/// </summary>
		public void SetDirectPercentageAllocated(Guid projectId, Guid directId, Decimal? percentageAllocated, bool updateTotal = true) {
			Decimal? previousPercentageAllocated = null;
			if(DirectCostScheduleAllocations.ContainsKey(directId)) {
				if(DirectCostScheduleAllocations[directId] == percentageAllocated) return;
				previousPercentageAllocated = DirectCostScheduleAllocations[directId];
				if(percentageAllocated.HasValue) DirectCostScheduleAllocations[directId] = percentageAllocated;
				else DirectCostScheduleAllocations.Remove(directId);
			} else {
				DirectCostScheduleAllocations.Add(directId, percentageAllocated);
			}
			RaiseDirectPercentageAllocatedChangedFact(projectId, directId, previousPercentageAllocated);
			if(updateTotal) SetTotalPercentageAllocated(projectId, DirectCostScheduleAllocations.Values.SumWithNullCheck());
		}

		/// <summary>
		/// Unknown column ids throw ExpertEstimationException. There is no equality check, so
		/// assigning the same value still raises a fact.
		/// </summary>
		public void SetUserColumnValue(Guid projectId, Guid columnId, String value) {
            if (!UserColumnValues.ContainsKey(columnId)) throw new ExpertEstimationException("User column does not exist.");
		    var previousUserColumnvalue = UserColumnValues[columnId];
			UserColumnValues[columnId] = value;
			RaiseUserColumnValueChangedFact(projectId, columnId, previousUserColumnvalue);
		}

		/// <summary>
		/// Deallocation removes the entry and reports previouslyAllocated as true only if the entry
		/// existed. Allocation stores null, replacing any entered percentage, and reports false.
		/// The fact is raised in every case, even when nothing changed.
		/// </summary>
		public void SetDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId, bool allocated) {
            bool remove = !allocated;
            bool add = allocated;
		    bool previouslyAllocated = false;
            if (remove)
            {
                if (DirectCostScheduleAllocations.ContainsKey(directCostScheduleItemId))
                {
                    DirectCostScheduleAllocations.Remove(directCostScheduleItemId);
                    previouslyAllocated = true;
                }
            }
            else if (add) {
                if (DirectCostScheduleAllocations.ContainsKey(directCostScheduleItemId))
                {
                    DirectCostScheduleAllocations[directCostScheduleItemId] = null;
                }
                else
                {
                    DirectCostScheduleAllocations.Add(directCostScheduleItemId, null);
                }
            }
            RaiseDirectlyAllocatedToChangedFact(projectId, directCostScheduleItemId, previouslyAllocated);

		}

        /// <summary>
        /// This method and the next two change the dictionary without raising facts or recomputing
        /// TotalPercentageAllocated.
        /// </summary>
        public void RemoveDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId)
        {
            if (DirectCostScheduleAllocations.ContainsKey(directCostScheduleItemId))
            {
                DirectCostScheduleAllocations.Remove(directCostScheduleItemId);
            }
        }

        /// <summary>
        /// IDictionary.Add throws ArgumentException when the id is already present;
        /// ReinsertDirectPercentageAllocated is the variant that skips existing ids.
        /// </summary>
        public void AddDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId, Decimal? percentageAllocated)
        {
            DirectCostScheduleAllocations.Add(directCostScheduleItemId, percentageAllocated);
        }

        /// <summary>
        /// An existing entry keeps its current value; only a missing id is added.
        /// </summary>
        public void ReinsertDirectPercentageAllocated(Guid projectId, Guid directId, Decimal? percentageAllocated)
        {
            if (!DirectCostScheduleAllocations.ContainsKey(directId))
            {
                DirectCostScheduleAllocations.Add(directId, percentageAllocated);
            }
        }

		#endregion

		#region validation methods

		/// <summary>
		/// The null-quantity check runs first so that case gets its own message. An existing
		/// quantity must then not be read-only under IsEstimatedQuantityReadOnly.
		/// </summary>
		private void ValidateEstimatedQuantityCanBeUpdated()
		{
			if (Quantity == null)
			{
				throw new ValidationException("Unable to set estimated quantity when quantity is empty");
			}

			if (IsEstimatedQuantityReadOnly)
			{
				throw new ValidationException("Estimated Quantity is read only");
			}
		} 

		/// <summary>
		/// Rejects edits for read-only modes and states, and for any item with a non-blank formula,
		/// whose quantity comes from the formula paths instead.
		/// </summary>
		private void ValidateQuantityCanBeUpdated()
		{
			if (IsQuantityReadOnly)
			{
				throw new ValidationException("Quantity is read only");
			}

			if (Formula.IsNotNullOrWhiteSpace())
			{
				throw new ValidationException("Quantity cannot be set when Formula is set");
			}
		}

        /// <summary>
        /// Both checks fail only when there is no quantity. The first gives a specific message when
        /// a formula is set, which is the shape of a summing formula line.
        /// </summary>
        private void ValidateResourceNameCanBeUpdated()
        {
            if (Formula.IsNotNullOrWhiteSpace() && Quantity == null)
            {
                throw new ValidationException("Unable to set resource when Formula Summation has been set");
            }

            if (Quantity == null)
            {
                throw new ValidationException("Unable to set resource when quantity is empty");
            }
        }

		#endregion

		#region Inner DO

		/// <summary>
		/// Also initialized in the short constructor; this initializer is what gives items built by
		/// the long constructor an empty list.
		/// </summary>
		private List<Guid> _linkedItemNoteIds = new List<Guid>();

	    /// <summary>
	    /// Backing fields for the 0-to-null setters; only those setters write them.
	    /// </summary>
	    private decimal? _quantity;
	    private decimal? _estimatedQuantity;
		/// <summary>
		/// Derived types implement these hooks. The setters above call them after the new value is
		/// assigned and pass the value held before, so a handler can read both old and new state.
		/// </summary>
		protected abstract void RaiseItemNumberChangedFact(Guid projectId, string previousItemNumber);

		protected abstract void RaiseDescriptionChangedFact(Guid projectId, string previousDescription);

		protected abstract void RaiseResourceChangedFact(Guid projectId, string previousResourceName);

		protected abstract void RaiseUnitChangedFact(Guid projectId, string previousUnit);

		protected abstract void RaiseExcludedFromProjectChangedFact(Guid projectId, bool previouslyExcluded);

		protected abstract void RaiseEffectiveParentIdChangedFact(Guid projectId, Guid previousEffectiveParentId);

		protected abstract void RaiseParentIdChangedFact(Guid projectId, Guid previousParentId);

		protected abstract void RaiseFormulaChangedFact(Guid projectId, string previousFormula, bool isSummation = false);

		protected abstract void RaiseQuantityChangedFact(Guid projectId, Decimal? previousQuantity, bool ineligibleCostEstimateLinesExist);

		protected abstract void RaiseEligibleForProRataChangedFact(Guid projectId, bool isEligibleForProRata);

		protected abstract void RaiseEstimatedQuantityChangedFact(Guid projectId, Decimal? previousEstimatedQuantity);

		protected abstract void RaiseItemTypeChangedFact(Guid projectId, CostScheduleItemType previousItemType);

		protected abstract void RaiseItemStateChangedFact(Guid projectId, CostScheduleItemState previousItemState);

		protected abstract void RaiseDurationChangedFact(Guid projectId, decimal? previousDuration);

		protected abstract void RaiseDurationTypeChangedFact(Guid projectId, DurationPeriodLength previousDurationType);

		protected abstract void RaiseIsQuotedChangedFact(Guid projectId, bool previousIsQuoted);

		protected abstract void RaiseHighlightChangedFact(Guid projectId, Color? previousHighlight);

		protected abstract void RaiseUnderlineChangedFact(Guid projectId, bool previousUnderline);

		protected abstract void RaiseItalicsChangedFact(Guid projectId, bool previousItalics);

		protected abstract void RaiseBoldChangedFact(Guid projectId, bool previousBold);

        protected abstract void RaiseHasPreceedingPageBreakChangedFact(Guid projectId);

		protected abstract void RaiseCostEstimateResetFact(Guid projectId);

		protected abstract void RaiseItemWeightingChangedFact(Guid projectId, CostScheduleItemWeighting previousItemWeighting);

		protected abstract void RaiseTotalPercentageAllocatedFact(Guid projectId, Decimal? previousTotalPercentageAllocated);

        protected abstract void RaiseSpecificApplyMarginToItemTypeChangedChangedFact ( Guid projectId, ApplyMarginToItemType previousApplyToMarginType );
        
		protected abstract void RaiseSpecificMarginTypeChangedChangedFact ( Guid projectId, MarginType previousMarginType );

        protected abstract void RaiseSpecificMarginValueChangedChangedFact ( Guid projectId, decimal previousMarginValue );
                                                                           
		protected abstract void RaiseDirectPercentageAllocatedChangedFact(Guid projectId, Guid allocatedToDirectItemId, Decimal? previousPercentageAllocated);

		protected abstract void RaiseUserColumnValueChangedFact(Guid projectId, Guid userColumnId, String previousUserColumnValue);

		protected abstract void RaiseDirectlyAllocatedToChangedFact(Guid projectId, Guid allocatedToDirectItemId, bool previouslyAllocated);

        protected abstract void RaiseItemNoteLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId);

        protected abstract void RaiseItemNoteUnLinkedFact(Guid projectId, Guid itemId, Guid itemNoteId);

		#endregion
	}
}
