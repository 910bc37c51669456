/*
 * Merges a set of direct-cost schedule lines into one synthetic item that a spread calculation can
 * treat like a single root line. The constructor filters the lines, picks the lowest-numbered
 * included line as the source of flags and user columns, and totals the contributing lines'
 * resource-type dictionaries once. It then pushes the group's pool-receiving flags down to every
 * included line. Quantity and cost figures sum only the contributing lines, while resource usage
 * covers every included line. Identity members return fixed empty or default values, and entity
 * and result lookups return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    /// <summary>
    /// Acts as one root, included, contributing item with Guid.Empty ids, so downstream spread code
    /// can handle a whole group the same way as a single line.
    /// </summary>
    public class SpreadGroupCostScheduleSpreadItem : ISpreadGroupSpreadItem
    {
        /// <summary>
        /// Used only to build Name; a null name gives "Spread Group " with nothing after it.
        /// </summary>
        private readonly string _name;
        /// <summary>
        /// Null when no line passes the filter, in which case the flag properties fall back to true
        /// and UserColumnValues to an empty dictionary.
        /// </summary>
        private readonly IDirectCostSpreadItemCalculatorContext _firstItem;
        /// <summary>
        /// Holds the included lines whose ItemType is Contributing, in filtered input order; it is
        /// a plain array, not keyed by id.
        /// </summary>
        private readonly IDirectCostSpreadItemCalculatorContext[] _contributingItemsById;
        private readonly Dictionary<ResourceType, decimal?> _combinedTypeTotals;
        private readonly Dictionary<ResourceType, decimal?> _combinedTypeTotalsExcludingEscalation;
        private readonly IDictionary<ResourceType, decimal?> _combinedEscalationTypeTotals;
        private readonly IDictionary<ResourceType, decimal?> _combinedEscalationTypeTotalsWithSellRates;
        private readonly IDictionary<ResourceType, decimal?> _combinedEscalationTypeTotalsWithoutSellRates;
        /// <summary>
        /// Each override field stays null until OverrideReceivesFromPool is called, and while null
        /// the matching Receives property reads from the first item.
        /// </summary>
        private bool? _overrideReceivesOverheadSpread;
        private bool? _overrideReceivesMarginSpread;
        private bool? _overrideReceivesPreAdjustmentSpread;
        private bool? _overrideReceivesPostAdjustmentSpread;
        private bool? _overrideReceivesRiskAndOpportunitiesSpread;
        private bool? _overrideReceivesHiddenItemSpread;

        public SpreadGroupCostScheduleSpreadItem(string name, IEnumerable<IDirectCostSpreadItemCalculatorContext> groupedItems)
        {
            _name = name;

            // Only the collection is checked; name is not.
            if (groupedItems == null)
            {
                throw new ArgumentNullException(nameof(groupedItems));
            }

            // Only lines that are in the project, included, of non-zero quantity and not nominated
            // take part in the group. An input with none of these gives an empty schedule,
            // and all totals become zero or empty.
            GroupCostSchedule = groupedItems
                .Where(item => !item.DirectCostSpreadItem.ExcludedFromProject
                               && item.DirectCostSpreadItem.IsIncluded
                               && !item.DirectCostSpreadItem.Quantity.IsZero()
                               && item.DirectCostSpreadItem.NominationType == NominationType.None)
                .ToArray();

            // The first item is taken from the included lines only, so a line the group leaves out
            // cannot decide the group's pool flags and user column values. It is ordered by line
            // number so the choice does not depend on input order.
            _firstItem = GroupCostSchedule.Any()
                ? GroupCostSchedule.OrderBy(i => i.DirectCostSpreadItem.LineNumber).First()
                : null;
            // Quantity, EstimatedTotal and every resource-type total read from this subset, so
            // non-contributing included lines affect only ResourceUsage and the pushed flags.
            _contributingItemsById = GroupCostSchedule.Where(i => i.DirectCostSpreadItem.ItemType == CostScheduleItemType.Contributing).ToArray();
            // Uses all included lines, not only contributing ones, with a factor of one.
            ResourceUsage = new ResourceUsage(GroupCostSchedule.Select(i => i.DirectCostSpreadItem.ResourceUsage),
                decimal.One);
            // Keys are the union over all contributing items, and each key is combined with
            // SumValuesOrDefault. For example, if one item has keys K1 and K2 and another only K1,
            // both keys appear, and the second item supplies GetValueOrDefault's default for K2.
            // These five dictionaries are built once, so later changes to the lines do not show
            // here.
            _combinedTypeTotals = new Dictionary<ResourceType, decimal?>(_contributingItemsById
                .SelectMany(i => i.DirectCostSpreadItem.BaseResourceTypeTotals.Keys)
                .Distinct()
                .ToDictionary(k => k, v => _contributingItemsById.SumValuesOrDefault(i => i.DirectCostSpreadItem.BaseResourceTypeTotals.GetValueOrDefault(v))));
            _combinedTypeTotalsExcludingEscalation = new Dictionary<ResourceType, decimal?>(_contributingItemsById
                .SelectMany(i => i.DirectCostSpreadItem.ResourceTypeTotalsExcludingEscalation.Keys)
                .Distinct()
                .ToDictionary(k => k, v => _contributingItemsById.SumValuesOrDefault(i => i.DirectCostSpreadItem.ResourceTypeTotalsExcludingEscalation.GetValueOrDefault(v))));
            _combinedEscalationTypeTotals = new Dictionary<ResourceType, decimal?>(_contributingItemsById
                .SelectMany(i => i.DirectCostSpreadItem.EscalationResourceTypeTotals.Keys)
                .Distinct()
                .ToDictionary(k => k, v => _contributingItemsById.SumValuesOrDefault(i => i.DirectCostSpreadItem.EscalationResourceTypeTotals.GetValueOrDefault(v))));
            _combinedEscalationTypeTotalsWithoutSellRates = new Dictionary<ResourceType, decimal?>(_contributingItemsById
                .SelectMany(i => i.DirectCostSpreadItem.EscalationResourceTypeTotalsWithoutSellRates.Keys)
                .Distinct()
                .ToDictionary(k => k, v => _contributingItemsById.SumValuesOrDefault(i => i.DirectCostSpreadItem.EscalationResourceTypeTotalsWithoutSellRates.GetValueOrDefault(v))));
            _combinedEscalationTypeTotalsWithSellRates = new Dictionary<ResourceType, decimal?>(_contributingItemsById
                .SelectMany(i => i.DirectCostSpreadItem.EscalationResourceTypeTotalsWithSellRates.Keys)
                .Distinct()
                .ToDictionary(k => k, v => _contributingItemsById.SumValuesOrDefault(i => i.DirectCostSpreadItem.EscalationResourceTypeTotalsWithSellRates.GetValueOrDefault(v))));

            // Runs last because the Receives properties need _firstItem. No override is set on the
            // group yet, so each line receives the first item's flags, or true when a flag is
            // missing. A later OverrideReceivesFromPool call on the group changes only the group's
            // own flags and does not reach these lines.
            foreach (var item in GroupCostSchedule)
            {
                item.SpreadItem.OverrideReceivesFromPool(ReceivesOverheadSpread, ReceivesMarginSpread,
                    ReceivesPreAdjustmentSpread, ReceivesPostAdjustmentSpread, ReceivesRiskAndOpportunitiesSpread, ReceivesHiddenItemSpread);
            }
        }

        public IEnumerable<IDirectCostSpreadItemCalculatorContext> GroupCostSchedule { get; }

        public Guid? ResourceId => null;

        public string Name => $"Spread Group {_name}";

        public string Formula { get; }

        /// <summary>
        /// Sums contributing quantities; an empty group gives zero.
        /// </summary>
        public decimal Quantity => _contributingItemsById?.Sum(i => i.DirectCostSpreadItem.Quantity) ?? decimal.Zero;

        public decimal EstimatedTotal => _contributingItemsById?.Sum(i => i.DirectCostSpreadItem.EstimatedTotal) ?? decimal.Zero;

        /// <summary>
        /// The zero check avoids dividing by zero. For example, a total of 500 over a quantity of
        /// 20 gives 25, and a quantity of 0 gives 0.
        /// </summary>
        public decimal EstimatedRate => Quantity.IsZero() ? decimal.Zero : EstimatedTotal / Quantity;

        /// <summary>
        /// Takes the first non-null of three sources: an explicit override, the first included
        /// line's flag, then true. The five flag properties below follow the same order.
        /// </summary>
        public bool ReceivesOverheadSpread => _overrideReceivesOverheadSpread ?? _firstItem?.DirectCostSpreadItem.ReceivesOverheadSpread ?? true;

        public bool ReceivesMarginSpread => _overrideReceivesMarginSpread ?? _firstItem?.DirectCostSpreadItem.ReceivesMarginSpread ?? true;

        public bool ReceivesPreAdjustmentSpread => _overrideReceivesPreAdjustmentSpread ?? _firstItem?.DirectCostSpreadItem.ReceivesPreAdjustmentSpread ?? true;

        public bool ReceivesPostAdjustmentSpread => _overrideReceivesPostAdjustmentSpread ?? _firstItem?.DirectCostSpreadItem.ReceivesPostAdjustmentSpread ?? true;

        public bool ReceivesRiskAndOpportunitiesSpread => _overrideReceivesRiskAndOpportunitiesSpread ?? _firstItem?.DirectCostSpreadItem.ReceivesRiskAndOpportunitiesSpread ?? true;

        public bool ReceivesHiddenItemSpread => _overrideReceivesHiddenItemSpread ?? _firstItem?.DirectCostSpreadItem.ReceivesHiddenItemSpread ?? true;

        public ResourceUsage ResourceUsage { get; }

        public CostScheduleItemState ItemState => CostScheduleItemState.Unfinished;

        public IDictionary<ResourceType, decimal?> ResourceTypeTotalsExcludingEscalation => _combinedTypeTotalsExcludingEscalation;

        public IDictionary<ResourceType, decimal?> BaseResourceTypeTotals => _combinedTypeTotals;

        public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotals => _combinedEscalationTypeTotals;

        public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithSellRates => _combinedEscalationTypeTotalsWithSellRates;
        
        public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithoutSellRates => _combinedEscalationTypeTotalsWithoutSellRates;

        /// <summary>
        /// The group has no stored entity, so its id, parent and effective parent are all
        /// Guid.Empty and it reports itself as a root.
        /// </summary>
        public Guid Id => Guid.Empty;

        public Guid ParentId => Guid.Empty;

        public Guid EffectiveParentId => Guid.Empty;

        public bool IsRoot => true;

        public bool ExcludedFromProject => false;

        public bool IsIncluded => true;
        
        public bool IsSummation { get; }

        public bool IsContributingItem => true;

        public bool IsContributingFormula => false;

        public bool IsHidden => false;
        
        /// <summary>
        /// These members return their type defaults rather than any value taken from the grouped
        /// lines.
        /// </summary>
        public int LineNumber => default;

        public CostScheduleItemMode Mode => default;

        public CostScheduleItemType ItemType => default;

        public NominationType NominationType => default;

        public MarginType MarginType => default;

        public ApplyMarginToItemType ApplyToItemType => default;

        public MatrixItemIdentifier MatrixItemIdentifier => default;

        public IFormula<DirectCostScheduleItemCalculationContext> CompiledFormula { get; set; }

        public bool IsEffectivelyExcluded => default;

        /// <summary>
        /// The group is not backed by a stored entity, so callers receive null here.
        /// </summary>
        public IDirectCostScheduleItem GetEntity()
        {
            return null;
        }

        /// <summary>
        /// No calculation result is kept for the group, so callers receive null here.
        /// </summary>
        public IDirectCostScheduleItemCalculationResult GetResult()
        {
            return null;
        }

        /// <summary>
        /// Unlike the other totals, this is recombined from the contributing lines on every read
        /// through CombineResourceTypeTotalCollections, so it reflects their current values.
        /// </summary>
        public IDictionary<ResourceType, decimal?> ResourceTypeTotals
        {
            get { return ProjectSpreadResultExtensions.CombineResourceTypeTotalCollections(_contributingItemsById.Select(i => i.DirectCostSpreadItem.ResourceTypeTotals)); }
        }

        public decimal? CostEstimateEstimatedTotal
        {
            get
            {
                // A null total counts as zero, so the result is never null. For example, totals of
                // 100, null and 50 give 150.
                return _contributingItemsById.Select(i => i.DirectCostSpreadItem.CostEstimateEstimatedTotal).Sum(i => i.GetValueOrDefault());
            }
        }

        public ResourceUsage CostEstimateResourceUsage
        {
            get
            {
                // A new ResourceUsage is built on every read, from contributing lines only.
                return new ResourceUsage(
                    _contributingItemsById.Select(i => i.DirectCostSpreadItem.CostEstimateResourceUsage),
                    decimal.One);
            }
        }

        /// <summary>
        /// Stores all six flags together, so later reads of the Receives properties ignore the
        /// first item for every pool.
        /// </summary>
        public void OverrideReceivesFromPool(bool receivesOverhead, bool receivesMargin, bool receivesPreAdjustment, bool receivesPostAdjustment, bool receivesRiskAndOpportunities, bool receivesHiddden)
        {
            _overrideReceivesOverheadSpread = receivesOverhead;
            _overrideReceivesMarginSpread = receivesMargin;
            _overrideReceivesPreAdjustmentSpread = receivesPreAdjustment;
            _overrideReceivesPostAdjustmentSpread = receivesPostAdjustment;
            _overrideReceivesRiskAndOpportunitiesSpread = receivesRiskAndOpportunities;
            _overrideReceivesHiddenItemSpread = receivesHiddden;
        }

        public decimal? LockedSellRate { get; set; }

        public decimal? ProvisionalSum { get; set; }

        public decimal NominationValue { get; set; }

        /// <summary>
        /// When there is no first item, a new empty dictionary is returned on each read, so
        /// anything added to it is not kept.
        /// </summary>
        public IDictionary<Guid, string> UserColumnValues => _firstItem?.DirectCostSpreadItem.UserColumnValues ?? new Dictionary<Guid, string>();

        public CostScheduleItemWeighting ItemWeighting => CostScheduleItemWeighting.ItemValue;

        public decimal? TotalPercentageAllocated => null;

        /// <summary>
        /// A new empty dictionary is returned on every read, so the group reports no allocations.
        /// </summary>
        public IDictionary<Guid, decimal?> DirectCostScheduleAllocations => new Dictionary<Guid, decimal?>();
    }
}
