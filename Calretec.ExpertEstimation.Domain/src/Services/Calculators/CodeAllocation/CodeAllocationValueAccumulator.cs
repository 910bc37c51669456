using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    /// <summary>
    /// Accumulates code allocation value.
    /// </summary>
    /// <seealso cref="Calretec.ExpertEstimation.Interfaces.IAccumulateResourceUsage" />
    public class CodeAllocationValueAccumulator : IAccumulateResourceUsage
    {
        private readonly Lazy<ResourceUsage> _resourceUsage;
        private readonly CodeAllocationValueAccumulator _parent;

        /// <summary>
        /// Prevents a default instance of the <see cref="CodeAllocationValueAccumulator"/> class from being created.
        /// </summary>
        protected CodeAllocationValueAccumulator()
        {
            // Not thread-safe, so concurrent first access could build more than one instance;
            // ResourceUsage is only created when first read or accumulated into.
            _resourceUsage = new Lazy<ResourceUsage>(() => new ResourceUsage(), false);

            IncomePerScheduleItem = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="CodeAllocationValueAccumulator" /> class from being
        /// created.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected CodeAllocationValueAccumulator(CodeAllocationValueAccumulator parent) : this()
        {
            // A null parent ends the upward propagation.
            _parent = parent;
        }

        /// <summary>
        /// Gets resource usage.
        /// </summary>
        /// <value>
        /// The resource usage.
        /// </value>
        public ResourceUsage ResourceUsage { get { return _resourceUsage.Value; } }
        /// <summary>
        /// Gets income per schedule item.
        /// </summary>
        /// <value>
        /// The income per schedule item.
        /// </value>
        public IDictionary<Guid, decimal> IncomePerScheduleItem { get; }

        /// <summary>
        /// Gets income.
        /// </summary>
        /// <value>
        /// The income.
        /// </value>
        public decimal Income
        {
            // Recomputed on every read; an empty dictionary gives zero.
            get { return IncomePerScheduleItem.Sum(i => i.Value); }
        }

        /// <summary>
        /// Applies income of given schedule item.
        /// </summary>
        /// <param name="scheduleItemId">The identifier of schedule item.</param>
        /// <param name="income">The income.</param>
        public void ApplyIncome(Guid scheduleItemId, decimal income)
        {
            var currentValue = GetCurrentScheduleItemIncomeValue(scheduleItemId);
            IncomePerScheduleItem[scheduleItemId] = currentValue + income;
            // The parent receives the same increment, not this total, so each level adds only what
            // was applied to it; a chain passes the increment to every ancestor, and a cycle of
            // parents would recurse without end.
            _parent?.ApplyIncome(scheduleItemId, income);
        }
        /// <summary>
        /// Gets current income.
        /// </summary>
        /// <param name="scheduleItemId">The schedule item identifier.</param>
        /// <returns></returns>
        private decimal GetCurrentScheduleItemIncomeValue(Guid scheduleItemId)
        {
            // Zero initial value for an item with not found id in dictionary.
            Func<Guid, decimal> keySelector = k => decimal.Zero;
            // Inserts a zero entry for an unseen id before the sum is written, so applying zero
            // income still records the item in the dictionary.
            return IncomePerScheduleItem.GetOrAdd(scheduleItemId, keySelector);
        }

        /// <summary>
        /// Applies income of given schedule item.
        /// </summary>
        /// <param name="scheduleItemId">The schedule item identifier.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="rate">The rate.</param>
        /// <returns></returns>
        public virtual decimal ApplyIncome(Guid scheduleItemId, decimal quantity, decimal rate)
        {
            var income = quantity * rate;
            var currentValue = GetCurrentScheduleItemIncomeValue(scheduleItemId);
            IncomePerScheduleItem[scheduleItemId] = currentValue + income;
            // The parent recomputes quantity times rate from the raw arguments and may override
            // this method, so its stored income can differ from the value returned here.
            _parent?.ApplyIncome(scheduleItemId, quantity, rate);
            return income;
        }

        /// <summary>
        /// Accumulates resource quantity.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="resourceUnitsPerUnit">The resource units per unit.</param>
        public virtual void Accumulate(IResourceForAccumulatingUsage resource, decimal quantity, IEnumerable<IResourceUnitPerUnit> resourceUnitsPerUnit)
        {
            // Null and empty are treated alike: both fall back to the overload that takes only the
            // quantity.
            if (resourceUnitsPerUnit.IsNullOrEmpty())
                ResourceUsage.AddQuantity(resource, quantity);
            else
                ResourceUsage.AddQuantity(resource, quantity, resourceUnitsPerUnit);
            // The resource units per unit are forwarded unchanged, even when null or empty, so the
            // parent makes the same branch choice.
            _parent?.Accumulate(resource, quantity, resourceUnitsPerUnit);
        }
    }
}
