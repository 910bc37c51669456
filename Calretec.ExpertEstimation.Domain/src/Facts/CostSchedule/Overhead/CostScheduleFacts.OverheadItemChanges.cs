/*
 * Describes changes to overhead cost schedule items as fact objects. It mirrors the direct-item
 * facts and adds kinds not present on the direct side, such as quoting, item state, margins, user
 * columns, notes and line numbers. Each fact passes the project id to ProjectRelatedFact and keeps
 * the overhead item, usually with the value the changed field held before the edit; the note-link
 * and prorata facts keep ids instead of an item. The constructors only copy arguments into
 * properties, with no validation, and most setters are public, so a fact can be altered after it
 * is built.
 */
using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead {
    /// <summary>
    /// PreviousValue is the nullable estimate id the item held before the change, or null when it
    /// had none.
    /// </summary>
    public class OverheadCostScheduleItemCostEstimateChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemCostEstimateChanged(Guid projectId, IOverheadCostScheduleItem item, Guid? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public Guid? PreviousValue { get; set; }
    }

    /// <summary>
    /// Records only the item, with no earlier estimate id.
    /// </summary>
    public class OverheadCostScheduleItemCostEstimateReset: ProjectRelatedFact {
        public OverheadCostScheduleItemCostEstimateReset(Guid projectId, IOverheadCostScheduleItem item): base(projectId) {
            Item = item;
        }

        public IOverheadCostScheduleItem Item { get; set; }
    }

    /// <summary>
    /// PreviousValue is stored as given and may be null or empty; the constructor does not check
    /// it.
    /// </summary>
    public class OverheadCostScheduleItemDescriptionChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemDescriptionChanged(Guid projectId, IOverheadCostScheduleItem item, string previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
    }

    /// <summary>
    /// Holds a non-nullable direct item id in place of a previous value, so an id always
    /// accompanies the overhead item.
    /// </summary>
    public class OverheadCostScheduleItemDirectAllocatedToChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemDirectAllocatedToChanged(Guid projectId, IOverheadCostScheduleItem item, Guid allocatedDirectItemId): base(projectId) {
            Item = item;
            AllocatedDirectItemId = allocatedDirectItemId;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public Guid AllocatedDirectItemId { get; set; }
    }

    /// <summary>
    /// The earlier percentage is tied to the one direct item id passed with it, not to the overhead
    /// item as a whole.
    /// </summary>
    public class OverheadCostScheduleItemDirectPercentageAllocatedChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemDirectPercentageAllocatedChanged(Guid projectId, IOverheadCostScheduleItem item,
            Guid allocatedToDirectItemId, decimal? previousValue): base(projectId) {
            Item = item;
            AllocatedToDirectItemId = allocatedToDirectItemId;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public Guid AllocatedToDirectItemId { get; set; }
        public decimal? PreviousValue { get; set; }
    }

    /// <summary>
    /// Item and PreviousValue have private setters that only the constructor writes, so outside
    /// code cannot change the fact once it is built.
    /// </summary>
    public class OverheadCostScheduleItemDurationChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemDurationChanged(Guid projectId, IOverheadCostScheduleItem item, decimal? previousValue)
            : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }
        public IOverheadCostScheduleItem Item { get; private set; }
        public decimal? PreviousValue { get; private set; }
    }

    /// <summary>
    /// PreviousValue is a DurationPeriodLength enum value and so is never null, unlike the duration
    /// amount fact.
    /// </summary>
    public class OverheadCostScheduleItemDurationTypeChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemDurationTypeChanged(Guid projectId, IOverheadCostScheduleItem item, DurationPeriodLength previousValue)
            : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; private set; }
        public DurationPeriodLength PreviousValue { get; private set; }
    }

    public class OverheadCostScheduleItemEstimatedQuantityChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemEstimatedQuantityChanged(Guid projectId, IOverheadCostScheduleItem item, decimal? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
    }

    public class OverheadCostScheduleItemExcludeFromProjectChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemExcludeFromProjectChanged(Guid projectId, IOverheadCostScheduleItem item, bool previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public bool PreviousValue { get; set; }
    }

    /// <summary>
    /// isSummation is optional and defaults to false; IsSummationFormula can be set only inside the
    /// class, while Item and PreviousValue stay publicly writable.
    /// </summary>
    public class OverheadCostScheduleItemFormulaChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemFormulaChanged(Guid projectId, IOverheadCostScheduleItem item, string previousValue, bool isSummation = false): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
            IsSummationFormula = isSummation;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
        public bool IsSummationFormula { get; private set; }
    }

    /// <summary>
    /// Only the item is recorded; no prior page-break flag travels with this fact.
    /// </summary>
    public class OverheadCostScheduleItemHasPreceedingPageBreakChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemHasPreceedingPageBreakChanged(Guid projectId, IOverheadCostScheduleItem item): base(projectId) {
            Item = item;
        }

        public IOverheadCostScheduleItem Item { get; set; }
    }

    /// <summary>
    /// PreviousValue is a nullable WPF Color, so a missing earlier highlight can be carried as
    /// null; unlike the direct counterpart, Item keeps the overhead interface type.
    /// </summary>
    public class OverheadCostScheduleItemHighlightChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemHighlightChanged(Guid projectId, IOverheadCostScheduleItem item, Color? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public Color? PreviousValue { get; set; }
    }
    /// <summary>
    /// Keeps the item id and one flag rather than the item and its earlier value, so a handler must
    /// resolve the item from ItemId.
    /// </summary>
    public class OverheadCostScheduleItemIsEligibleForProrataChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemIsEligibleForProrataChanged(Guid projectId, Guid itemId, bool isEligibleForProrata) : base(projectId) {
            ItemId = itemId;
            IsEligibleForProrata = isEligibleForProrata;
        }

        public Guid ItemId { get; set; }
        public bool IsEligibleForProrata { get; set; }
    }
    /// <summary>
    /// Item has a private setter but PreviousValue is publicly writable, so code holding the fact
    /// can overwrite the old quoted flag but not the item.
    /// </summary>
    public class OverheadCostScheduleItemIsQuotedChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemIsQuotedChanged(Guid projectId, IOverheadCostScheduleItem item, bool previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; private set; }
        public bool PreviousValue { get; set; }
    }

    public class OverheadCostScheduleItemItalicsChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemItalicsChanged(Guid projectId, IOverheadCostScheduleItem item, bool previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public bool PreviousValue { get; set; }
    }

    /// <summary>
    /// The state, type and weighting facts each record the earlier enum value, which cannot be
    /// null.
    /// </summary>
    public class OverheadCostScheduleItemItemStateChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemItemStateChanged(Guid projectId, IOverheadCostScheduleItem item, CostScheduleItemState previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public CostScheduleItemState PreviousValue { get; set; }
    }

    public class OverheadCostScheduleItemItemTypeChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemItemTypeChanged(Guid projectId, IOverheadCostScheduleItem item, CostScheduleItemType previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public CostScheduleItemType PreviousValue { get; set; }
    }

    public class OverheadCostScheduleItemItemWeightingChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemItemWeightingChanged(Guid projectId, IOverheadCostScheduleItem item, CostScheduleItemWeighting previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public CostScheduleItemWeighting PreviousValue { get; set; }
    }

    /// <summary>
    /// Records the link with two ids and no item reference; the unlink fact below has the same
    /// shape, so handlers can tell the two apart only by their type.
    /// </summary>
    public class OverheadCostScheduleItemNoteLinkedFact: ProjectRelatedFact {
        public OverheadCostScheduleItemNoteLinkedFact(Guid projectId, Guid overheadItemId, Guid itemNoteId): base(projectId) {
            OverheadItemId = overheadItemId;
            ItemNoteId = itemNoteId;
        }

        public Guid OverheadItemId { get; set; }
        public Guid ItemNoteId { get; set; }
    }

    public class OverheadCostScheduleItemNoteUnLinkedFact: ProjectRelatedFact {
        public OverheadCostScheduleItemNoteUnLinkedFact(Guid projectId, Guid overheadItemId, Guid itemNoteId): base(projectId) {
            OverheadItemId = overheadItemId;
            ItemNoteId = itemNoteId;
        }

        public Guid OverheadItemId { get; set; }
        public Guid ItemNoteId { get; set; }
    }

    /// <summary>
    /// PreviousValue is the earlier item number as text, not the integer line position, which has
    /// its own fact further down.
    /// </summary>
    public class OverheadCostScheduleItemNumberChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemNumberChanged(Guid projectId, IOverheadCostScheduleItem item, string previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
    }

    /// <summary>
    /// Besides the old quantity, carries IneligibleCostEstimateLinesExist, a flag the caller
    /// decides when it builds the fact; the constructor does not compute it.
    /// </summary>
    public class OverheadCostScheduleItemQuantityChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemQuantityChanged(Guid projectId, IOverheadCostScheduleItem item, decimal? previousValue, bool ineligibleCostEstimateLinesExist): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
            IneligibleCostEstimateLinesExist = ineligibleCostEstimateLinesExist;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
        public bool IneligibleCostEstimateLinesExist { get; set; }
    }

    /// <summary>
    /// PreviousValue is the nullable resource id before the change, or null when there was none.
    /// </summary>
    public class OverheadCostScheduleItemResourceChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemResourceChanged(Guid projectId, IOverheadCostScheduleItem item, Guid? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public Guid? PreviousValue { get; set; }
    }

    /// <summary>
    /// Records the earlier ApplyMarginToItemType; together with the margin type and margin value
    /// facts below, each margin setting gets its own fact.
    /// </summary>
    public class OverheadCostScheduleItemSpecificApplyMarginItemTypeChanged : ProjectRelatedFact {
        public OverheadCostScheduleItemSpecificApplyMarginItemTypeChanged(Guid projectId,
            IOverheadCostScheduleItem item, ApplyMarginToItemType previousValue) :base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public ApplyMarginToItemType PreviousValue { get; set; }
    }

    /// <summary>
    /// PreviousValue is the MarginType enum value the item had before the edit.
    /// </summary>
    public class OverheadCostScheduleItemSpecificMarginTypeChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemSpecificMarginTypeChanged(Guid projectId,
            IOverheadCostScheduleItem item, MarginType previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public MarginType PreviousValue { get; set; }
    }

    /// <summary>
    /// PreviousValue is a plain decimal, not nullable like the other decimal facts here, so an
    /// earlier margin value is always present.
    /// </summary>
    public class OverheadCostScheduleItemSpecificMarginValueChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemSpecificMarginValueChanged(Guid projectId,
            IOverheadCostScheduleItem item, decimal previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public decimal PreviousValue { get; set; }
    }

    /// <summary>
    /// Holds the earlier total allocation percentage as a nullable decimal, separate from the
    /// per-target percentage fact above.
    /// </summary>
    public class OverheadCostScheduleItemTotalPercentageAllocatedChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemTotalPercentageAllocatedChanged(Guid projectId, IOverheadCostScheduleItem item,
            decimal? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
    }

    public class OverheadCostScheduleItemUnderlineChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemUnderlineChanged(Guid projectId, IOverheadCostScheduleItem item, bool previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public bool PreviousValue { get; set; }
    }

    public class OverheadCostScheduleItemUnitChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemUnitChanged(Guid projectId, IOverheadCostScheduleItem item, string previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
    }

    /// <summary>
    /// ColumnId names which user column changed, and PreviousValue is that column's earlier text
    /// for this item.
    /// </summary>
    public class OverheadCostScheduleItemUserColumnValueChanged: ProjectRelatedFact {
        public OverheadCostScheduleItemUserColumnValueChanged(Guid projectId, IOverheadCostScheduleItem item, Guid columnId, string previousValue): base(projectId) {
            Item = item;
            ColumnId = columnId;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public Guid ColumnId { get; set; }
        public string PreviousValue { get; set; }
    }
    /// <summary>
    /// PreviousLineNumber is a plain int, so an earlier line number is always recorded.
    /// </summary>
    public class OverheadCostScheduleLineNumberChanged: ProjectRelatedFact {
        public OverheadCostScheduleLineNumberChanged(Guid projectId, IOverheadCostScheduleItem item, int previousLineNumber) : base(projectId) {
            Item = item;
            PreviousLineNumber = previousLineNumber;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public int PreviousLineNumber { get; set; }
    }


    /// <summary>
    /// Has the same constructor and properties as
    /// OverheadCostScheduleItemTotalPercentageAllocatedChanged but is a separate type, so code that
    /// matches on one type does not match the other.
    /// </summary>
    public class OverheadtCostScheduleItemTotalPercentageAllocatedChanged : ProjectRelatedFact {
        public OverheadtCostScheduleItemTotalPercentageAllocatedChanged(Guid projectId,
           IOverheadCostScheduleItem item, decimal? previousValue) : base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
    }
}
