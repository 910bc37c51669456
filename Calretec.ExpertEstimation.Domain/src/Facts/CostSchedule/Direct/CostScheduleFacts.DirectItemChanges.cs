/*
 * Defines one fact class for each kind of edit to a direct cost schedule item. Each fact is built
 * from the project id, which it hands to the ProjectRelatedFact base, plus the edited item or its
 * id, and usually the value the field held before the edit. Nothing here raises or handles the
 * facts: every constructor only copies its arguments into properties, without checks. Item is a
 * reference to the item, not a snapshot, so the prior state survives only in PreviousValue or the
 * other value fields. Most properties have public setters; the two duration facts and
 * IsSummationFormula are written only in their constructors.
 */
using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct {
    /// <summary>
    /// PreviousValue is a nullable decimal, so the earlier total may arrive as null when the item
    /// had none.
    /// </summary>
    public class DirectCostScheduleItemAnticipatedTotalChanged : ProjectRelatedFact {
        /// <summary>
        /// Passes projectId to the base and stores the remaining arguments unchecked, so a null
        /// item is kept as given.
        /// </summary>
        public DirectCostScheduleItemAnticipatedTotalChanged(Guid projectId, IDirectCostScheduleItem item, decimal? previousValue) : base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
    }

    /// <summary>
    /// AnticipatedValue and its type are the values before the edit, despite the property names.
    /// Value and type travel together so a handler can read them as one pair.
    /// </summary>
    public class DirectCostScheduleItemAnticipatedValuesChanged : ProjectRelatedFact {
        public DirectCostScheduleItemAnticipatedValuesChanged(Guid projectId, IDirectCostScheduleItem item, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType) : base(projectId) {
            Item = item;
            AnticipatedValue = anticipatedValue;
            AnticipatedValueType = anticipatedValueType;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public decimal? AnticipatedValue { get; set; }
        /// <summary>
        /// AnticipatedValueType is not nullable, so a type is always recorded, even when
        /// AnticipatedValue is null.
        /// </summary>
        public AnticipatedValueType AnticipatedValueType { get; set; }
    }

    public class DirectCostScheduleItemBoldChanged: ProjectRelatedFact {
        public DirectCostScheduleItemBoldChanged(Guid projectId, IDirectCostScheduleItem item, bool previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public bool PreviousValue { get; set; }
    }

    /// <summary>
    /// PreviousValue is the estimate id the item held before the change, or null when there was
    /// none.
    /// </summary>
    public class DirectCostScheduleItemCostEstimateChanged: ProjectRelatedFact {
        public DirectCostScheduleItemCostEstimateChanged(Guid projectId, IDirectCostScheduleItem item, Guid? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public Guid? PreviousValue { get; set; }
    }

    /// <summary>
    /// Carries only the item, with no earlier estimate id, so a handler cannot learn from this fact
    /// which estimate the item had before.
    /// </summary>
    public class DirectCostScheduleItemCostEstimateReset: ProjectRelatedFact {
        public DirectCostScheduleItemCostEstimateReset(Guid projectId, IDirectCostScheduleItem item): base(projectId) {
            Item = item;
        }

        public IDirectCostScheduleItem Item { get; set; }
    }

    /// <summary>
    /// PreviousValue is stored as passed and may be null or empty; nothing here checks it.
    /// </summary>
    public class DirectCostScheduleItemDescriptionChanged: ProjectRelatedFact {
        public DirectCostScheduleItemDescriptionChanged(Guid projectId, IDirectCostScheduleItem item, string previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
    }

    /// <summary>
    /// Carries a direct item id in place of a previous value; the id is non-nullable, so one is
    /// always present.
    /// </summary>
    public class DirectCostScheduleItemDirectAllocatedToChanged: ProjectRelatedFact {
        public DirectCostScheduleItemDirectAllocatedToChanged(Guid projectId, IDirectCostScheduleItem item, Guid allocatedDirectItemId): base(projectId) {
            Item = item;
            AllocatedDirectItemId = allocatedDirectItemId;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public Guid AllocatedDirectItemId { get; set; }
    }

    /// <summary>
    /// Pairs the allocation target with the old percentage, so the earlier value belongs to that
    /// one target id and not to the item as a whole.
    /// </summary>
    public class DirectCostScheduleItemDirectPercentageAllocatedChanged: ProjectRelatedFact {
        public DirectCostScheduleItemDirectPercentageAllocatedChanged(Guid projectId, IDirectCostScheduleItem item, Guid allocatedToDirectItemId, decimal? previousValue): base(projectId) {
            Item = item;
            AllocatedToDirectItemId = allocatedToDirectItemId;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public Guid AllocatedToDirectItemId { get; set; }
        public decimal? PreviousValue { get; set; }
    }

    public class DirectCostScheduleItemDurationChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemDurationChanged(Guid projectId, IDirectCostScheduleItem item, decimal? previousValue)
            : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; private set; }
        public decimal? PreviousValue { get; private set; }
    }

    /// <summary>
    /// PreviousValue is a DurationPeriodLength enum value, so unlike the duration amount fact above
    /// it can never be null.
    /// </summary>
    public class DirectCostScheduleItemDurationTypeChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemDurationTypeChanged(Guid projectId, IDirectCostScheduleItem item, DurationPeriodLength previousValue)
            : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; private set; }
        public DurationPeriodLength PreviousValue { get; private set; }
    }

    public class DirectCostScheduleItemEstimatedQuantityChanged: ProjectRelatedFact {
        public DirectCostScheduleItemEstimatedQuantityChanged(Guid projectId, IDirectCostScheduleItem item, decimal? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
    }

    public class DirectCostScheduleItemExcludeFromProjectChanged: ProjectRelatedFact {
        public DirectCostScheduleItemExcludeFromProjectChanged(Guid projectId, IDirectCostScheduleItem item, bool previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public bool PreviousValue { get; set; }
    }

    public class DirectCostScheduleItemFormulaChanged: ProjectRelatedFact {
        /// <summary>
        /// isSummation defaults to false, so a caller that omits it produces a fact whose
        /// IsSummationFormula reads false.
        /// </summary>
        public DirectCostScheduleItemFormulaChanged(Guid projectId, IDirectCostScheduleItem item, string previousValue, bool isSummation = false): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
            IsSummationFormula = isSummation;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
        public bool IsSummationFormula { get; private set; }
    }

    /// <summary>
    /// Only the item is recorded; no prior page-break flag travels with this fact.
    /// </summary>
    public class DirectCostScheduleItemHasPreceedingPageBreakChanged: ProjectRelatedFact {
        public DirectCostScheduleItemHasPreceedingPageBreakChanged(Guid projectId, IDirectCostScheduleItem item): base(projectId) {
            Item = item;
        }
        public IDirectCostScheduleItem Item { get; set; }
    }

    public class DirectCostScheduleItemHighlightChanged: ProjectRelatedFact {
        /// <summary>
        /// Color is the WPF System.Windows.Media struct, made nullable so a missing earlier
        /// highlight can be carried as null.
        /// </summary>
        public DirectCostScheduleItemHighlightChanged(Guid projectId, IDirectCostScheduleItem item, Color? previousValue): base(projectId) {
            Item = item;
            PreviousValue = previousValue;
        }

        /// <summary>
        /// Item is typed as the broader ICostScheduleItem even though the constructor accepts
        /// IDirectCostScheduleItem, so readers see only that interface's members unless they cast.
        /// </summary>
        public ICostScheduleItem Item { get; set; }
        public Color? PreviousValue { get; set; }
    }

    /// <summary>
    /// Keeps an item id and a single flag instead of an item reference and a previous value, so a
    /// handler must resolve the item from ItemId itself.
    /// </summary>
    public class DirectCostScheduleItemIsEligibleForProrataChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemIsEligibleForProrataChanged(Guid projectId, Guid itemId, 
            bool isEligibleForProrata) : base(projectId)
        {
            ItemId = itemId;
            IsEligibleForProrata = isEligibleForProrata;
        }

        public Guid ItemId { get; set; }
        public bool IsEligibleForProrata { get; set; }
    }
}
