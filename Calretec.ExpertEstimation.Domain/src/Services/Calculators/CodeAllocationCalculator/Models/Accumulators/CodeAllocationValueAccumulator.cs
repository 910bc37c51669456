/*
 * Holds the running totals shared by every allocation node: income per schedule item, resource
 * usage, and escalation per resource type. Each apply, accumulate or append call first updates
 * this node and then repeats the same call on the parent given at construction. Totals therefore
 * roll up a chain of nodes until one with no parent. Subclasses change what reaches the parent
 * only by overriding these virtual methods and passing altered values to the base.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public abstract class CodeAllocationValueAccumulator : ICodeAllocationValueAccumulator
    {
        /// <summary>
        /// Null when the parameterless constructor is used; such a node is the top of its chain and
        /// forwarding stops there.
        /// </summary>
        private readonly ICodeAllocationValueAccumulator _parent;
        private readonly Dictionary<ResourceType, decimal> _escalationValuePerResourceType;

        protected CodeAllocationValueAccumulator()
        {
            ResourceUsage = new ResourceUsage();
            IncomePerScheduleItem = new Dictionary<Guid, decimal>();

            // Every non-group resource type starts at zero, so AppendEscalationValue can use +=
            // directly; a type outside that set makes the indexer throw KeyNotFoundException.
            _escalationValuePerResourceType = CommonConstants.NonGroupResourceTypes
                                                         .ToDictionaryWithCapacity(k => k, _ => decimal.Zero);
        }

        protected CodeAllocationValueAccumulator(ICodeAllocationValueAccumulator parent) : this()
        {
            _parent = parent;
        }

        public ResourceUsage ResourceUsage { get; }
        public IDictionary<Guid, decimal> IncomePerScheduleItem { get; }

        /// <summary>
        /// Recomputed on each read by summing all schedule items; zero when none have been applied.
        /// </summary>
        public decimal Income => IncomePerScheduleItem.Sum(i => i.Value);

        public virtual void ApplyIncome(Guid scheduleItemId, decimal income)
        {
            // Missing entries start at zero, so an item holding 10 that receives 5 ends at 15.
            var scheduleItemSum = IncomePerScheduleItem.GetOrAdd(scheduleItemId, _ => decimal.Zero);
            IncomePerScheduleItem[scheduleItemId] = scheduleItemSum + income;

            _parent?.ApplyIncome(scheduleItemId, income);
        }

        public virtual decimal ApplyIncome(Guid scheduleItemId, decimal quantity, decimal rate)
        {
            var income = quantity * rate;
            var scheduleItemSum = IncomePerScheduleItem.GetOrAdd(scheduleItemId, _ => decimal.Zero);
            IncomePerScheduleItem[scheduleItemId] = scheduleItemSum + income;

            _parent?.ApplyIncome(scheduleItemId, quantity, rate);

            return income;
        }

        /// <summary>
        /// Accumulates the quantity of a <see cref="IResourceForAccumulatingUsage"/> - including the quantity required for any <see cref="IResourceUnitPerUnit"/>
        /// </summary>
        /// <param name="resource">The resource being accumulated</param>
        /// <param name="quantity">The quantity required</param>
        /// <param name="resourceUnitsPerUnit">A set of alternative resource units that should also be accumulated</param>
        public virtual void Accumulate(IResourceForAccumulatingUsage resource, decimal quantity, IEnumerable<IResourceUnitPerUnit> resourceUnitsPerUnit)
        {
            // Null or empty alternative units select the overload that records only the resource
            // itself.
            if (resourceUnitsPerUnit.IsNullOrEmpty())
            {
                ResourceUsage.AddQuantity(resource, quantity, false);
            }
            else
            {
                ResourceUsage.AddQuantity(resource, quantity, resourceUnitsPerUnit, false);
            }

            _parent?.Accumulate(resource, quantity, resourceUnitsPerUnit);
        }

        public virtual void AppendEscalationValue(decimal knownEscalationTotal, ResourceType type)
        {
            _escalationValuePerResourceType[type] += knownEscalationTotal;

            _parent?.AppendEscalationValue(knownEscalationTotal, type);
        }

        public decimal GetResourceTypeEscalationValue(ResourceType type)
        {
            // Unlike AppendEscalationValue, a type with no entry reads as zero instead of
            // throwing.
            return _escalationValuePerResourceType.TryGetValue(type, out var escalationTotal)
                       ? escalationTotal
                       : decimal.Zero;
        }
    }
}
