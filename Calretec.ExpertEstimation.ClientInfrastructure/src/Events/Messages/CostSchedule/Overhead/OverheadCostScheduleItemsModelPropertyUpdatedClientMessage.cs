/*
 * Defines an abstract base that holds a set of item identifiers, and many subclasses whose
 * constructors only forward that set to it. No subclass adds state, so the concrete type names
 * which property or row change occurred and ItemIds names which items it affected. Receivers read
 * ItemIds through the shared base. The property cannot be reassigned after construction, but the
 * set itself stays mutable through ISet, and nothing checks it for null or emptiness.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    /// <summary>
    /// Because the class is abstract, an instance is always one of the subclasses below, and the
    /// subclass type tells which change it reports.
    /// </summary>
    public abstract class OverheadCostScheduleItemsModelPropertyUpdatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Every subclass in this file calls this constructor with its own argument unchanged. No
        /// copy is made, so later edits the sender makes to the set show through to receivers.
        /// </summary>
        protected OverheadCostScheduleItemsModelPropertyUpdatedClientMessage(ISet<Guid> itemIds)
        {
            ItemIds = itemIds;
        }

        public ISet<Guid> ItemIds { get; }
    }

    /// <summary>
    /// This type and OverheadCostScheduleItemCostEstimatesChangedNewClientMessage further down both
    /// hold only identifiers, but neither is an instance of the other.
    /// </summary>
    public class OverheadCostScheduleItemCostEstimateUpdatedClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemCostEstimateUpdatedClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// A general item change whose type names no particular property, unlike the specific
    /// subclasses that follow.
    /// </summary>
    public class OverheadCostScheduleItemsChangedClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemsChangedClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Like every sibling here, it holds identifiers only; the changed number values are not part
    /// of the message.
    /// </summary>
    public class OverheadCostScheduleItemNumberChangedClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemNumberChangedClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Carries neither the old nor the new description text, only which items changed.
    /// </summary>
    public class OverheadCostScheduleItemDescriptionChangedClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemDescriptionChangedClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// OverheadCostScheduleItemResourcesChangedClientMessage also holds an ISet of identifiers, but
    /// it derives from ClientMessageBase directly, so it is not an instance of this file's base.
    /// </summary>
    public class OverheadCostScheduleItemResourceChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemResourceChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// OverheadCostScheduleItemUnitChangedClientMessage carries no identifiers at all; this variant
    /// names the affected items.
    /// </summary>
    public class OverheadCostScheduleItemUnitChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemUnitChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The member-less OverheadCostScheduleItemExcludedFromProjectChangedClientMessage names no
    /// items; this variant carries their identifiers.
    /// </summary>
    public class OverheadCostScheduleItemExcludedFromProjectChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemExcludedFromProjectChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The formula text is not in the message, only the identifiers of the affected items.
    /// </summary>
    public class OverheadCostScheduleItemFormulaChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemFormulaChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Plain quantities and estimated quantities are separate types, linked only through this
    /// file's base.
    /// </summary>
    public class OverheadCostScheduleItemQuantitiesChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemQuantitiesChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Says which items changed their pro-rata eligibility, not what the new flag values are.
    /// </summary>
    public class OverheadCostScheduleItemEligibleForProRataChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemEligibleForProRataChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Kept apart from the plain-quantities type; neither type derives from the other.
    /// </summary>
    public class OverheadCostScheduleItemEstimatedQuantitiesChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemEstimatedQuantitiesChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Identifiers only; the new item type values are not carried.
    /// </summary>
    public class OverheadCostScheduleItemItemTypeChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemItemTypeChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Unlike OverheadCostCostScheduleItemsStateChangedClientMessage, which has no members, this
    /// type names the items whose state changed.
    /// </summary>
    public class OverheadCostScheduleItemItemStateChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemItemStateChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Duration values and the duration type below are separate message types, each holding only
    /// identifiers.
    /// </summary>
    public class OverheadCostScheduleItemDurationChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemDurationChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The kind of duration is reported apart from the duration value above.
    /// </summary>
    public class OverheadCostScheduleItemDurationTypeChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemDurationTypeChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Holds only which items had the quoted flag change, not the flag's new value.
    /// </summary>
    public class OverheadCostScheduleItemIsQuotedChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemIsQuotedChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Highlight, underline, italic and bold each have their own type here, each holding only
    /// identifiers.
    /// </summary>
    public class OverheadCostScheduleItemHighlightChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemHighlightChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Underline changes, kept separate from the other text styles by type.
    /// </summary>
    public class OverheadCostScheduleItemUnderlineChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemUnderlineChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Italic changes, with no style value carried, only the items affected.
    /// </summary>
    public class OverheadCostScheduleItemItalicChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemItalicChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// BoldingChangedClientMessage is scoped and holds no item identifiers, so it is a different
    /// kind of message from this per-item bold type.
    /// </summary>
    public class OverheadCostScheduleItemBoldChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemBoldChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The member-less OverheadCostScheduleItemPageBreakChangedClientMessage names no items; this
    /// variant carries their identifiers.
    /// </summary>
    public class OverheadCostScheduleItemPageBreakChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemPageBreakChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Item mode change; the new mode is not in the message.
    /// </summary>
    public class OverheadCostScheduleItemItemModeChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemItemModeChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The quantity, duration, estimated-fields and estimated-quantity read-only flags are four
    /// separate types, so receivers can tell which flag changed from the type alone.
    /// </summary>
    public class OverheadCostScheduleItemQuantityReadOnlyChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemQuantityReadOnlyChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Duration read-only flag; holds identifiers, not the new flag value.
    /// </summary>
    public class OverheadCostScheduleItemDurationReadOnlyChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemDurationReadOnlyChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Covers the estimated fields as a group, apart from the single estimated-quantity flag that
    /// follows.
    /// </summary>
    public class OverheadCostScheduleItemEstimatedFieldsReadOnlyChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemEstimatedFieldsReadOnlyChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Read-only state of the estimated quantity, as its own type.
    /// </summary>
    public class OverheadCostScheduleItemEstimatedQuantityReadOnlyChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemEstimatedQuantityReadOnlyChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// A broader read-only type, still unrelated by inheritance to the four specific read-only
    /// types above.
    /// </summary>
    public class OverheadCostScheduleItemReadOnlyPropertiesChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemReadOnlyPropertiesChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// A separate type from OverheadCostScheduleItemCostEstimateUpdatedClientMessage near the top,
    /// though both carry the same kind of identifier set.
    /// </summary>
    public class OverheadCostScheduleItemCostEstimatesChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemCostEstimatesChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Item weightings change; the weighting values themselves are not carried.
    /// </summary>
    public class OverheadCostScheduleItemItemWeightingsChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemItemWeightingsChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Total and direct percentage allocation are two types, so a receiver can tell which
    /// allocation changed.
    /// </summary>
    public class OverheadCostScheduleItemTotalPercentageAllocationChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemTotalPercentageAllocationChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Direct percentage allocation, reported apart from the total above.
    /// </summary>
    public class OverheadCostScheduleItemDirectPercentageAllocationChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemDirectPercentageAllocationChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// User column value changes on items. OverheadCostScheduleUserColumnsChangedClientMessage, by
    /// contrast, carries arrays of column models rather than item identifiers.
    /// </summary>
    public class OverheadCostScheduleItemUserColumnValueChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemUserColumnValueChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Holds only which items changed their direct-allocation state.
    /// </summary>
    public class OverheadCostScheduleItemDirectlyAllocatedChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemDirectlyAllocatedChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// OverheadCostScheduleItemChildrenChangedClientMessage holds an array with a public setter;
    /// this variant holds a read-only-property ISet.
    /// </summary>
    public class OverheadCostScheduleItemChildIdsChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemChildIdsChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// OverheadCostScheduleItemRowsAddedClientMessage pairs a list with a scope reference
    /// identifier; this variant holds only the set of identifiers.
    /// </summary>
    public class OverheadCostScheduleItemsAddedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemsAddedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Counterpart of OverheadCostScheduleItemRowsInsertedClientMessage, but it holds an ISet
    /// rather than a List.
    /// </summary>
    public class OverheadCostScheduleItemsInsertedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemsInsertedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// As an ISet it holds each identifier at most once, whereas the array in
    /// OverheadCostScheduleItemRowsRemovedClientMessage can repeat one.
    /// </summary>
    public class OverheadCostScheduleItemsRemovedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemsRemovedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Holds no line numbers; only the set of updated row identifiers travels.
    /// </summary>
    public class OverheadCostScheduleItemRowsUpdatedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemRowsUpdatedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Holds only which items had their margin change, not the margin values.
    /// </summary>
    public class OverheadCostScheduleItemMarginChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemMarginChangedNewClientMessage(ISet<Guid> itemIds)
    : base(itemIds)
        {
        }
    }
    /// <summary>
    /// Names the items affected by user column changes, without the column models themselves.
    /// </summary>
    public class OverheadCostScheduleItemUserColumnsChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemUserColumnsChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The count itself is not in the message; only the identifiers of the affected items are.
    /// </summary>
    public class OverheadCostScheduleItemCountChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemCountChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// The member-less OverheadCostScheduleItemNotesLinkedClientMessage names no items; this
    /// variant carries them.
    /// </summary>
    public class OverheadCostScheduleItemNotesLinkedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemNotesLinkedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    /// <summary>
    /// Carries the item identifiers that OverheadCostScheduleItemNotesUnlinkedClientMessage lacks.
    /// </summary>
    public class OverheadCostScheduleItemNotesUnlinkedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemNotesUnlinkedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }
    /// <summary>
    /// C# identifiers are case-sensitive, so this type and
    /// OverheadCostScheduleItemEstimatedQuantityReadOnlyChangedNewClientMessage above are distinct,
    /// and an instance of one is never an instance of the other.
    /// </summary>
    public class OverheadCostScheduleItemestimatedQuantityReadOnlyChangedNewClientMessage : OverheadCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public OverheadCostScheduleItemestimatedQuantityReadOnlyChangedNewClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }
}
