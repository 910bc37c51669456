/*
 * Holds one node's payment-processing settings in a folder/resource tree, reading each setting
 * from its own copied values or, when it inherits, from ParentItem. The constructor copies the
 * source item's accrual values and decides IsInheriting. ParentItem has to be assigned before any
 * getter runs on an inheriting node. Processing dates are collected in a set, and an ordered list
 * of them is built once, on first request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels
{
    public class CostPaymentProcessingItemCalculationModel : ICostPaymentProcessingItemCalculationModel
    {
        private readonly ISet<DateTime> _processingDates;
        private List<DateTime> _orderedProcessingDates;
        private readonly AccrualType _accrualType;
        private readonly int _days;
        private readonly AccrualReference _reference;
        private readonly AccrualPeriod _period;
        private readonly DateTime? _startDate;

        public CostPaymentProcessingItemCalculationModel(Guid id, ICostPaymentProcessingItem item, Guid parentId)
        {
            Id = id;
            ParentId = parentId;

            // Without an item, a non-global node inherits every setting, while the empty-id node
            // keeps default values.
            if (item == null && Id != Guid.Empty)
            {
                IsInheriting = true;
            }
            else if (item == null)
            {
                IsInheriting = false;
            }
            else
            {
                _accrualType = item.AccrualType;
                _days = item.Days;
                _reference = item.Reference;
                _period = item.Period;
                _startDate = item.StartDate;
                // The empty-id node never inherits, even if its item asks to, so parent chains
                // stop there.
                IsInheriting = Id != Guid.Empty && item.IsInheriting;
            }
            // Created for every node, but read only when the node does not inherit.
            _processingDates = new HashSet<DateTime>();
        }

        public ICostPaymentProcessingItemCalculationModel ParentItem { get; set; }

        /// <summary>
        /// An inheriting node hands out its nearest non-inheriting ancestor's set, so dates added
        /// through it land in that ancestor's set.
        /// </summary>
        public ISet<DateTime> ProcessingDates
        {
            get
            {
                if (!IsInheriting)
                {
                    return _processingDates;
                }

                return ParentItem.ProcessingDates;
            }
        }

        public List<DateTime> OrderedProcessingDates
        {
            get
            {
                // Sorted once and cached, so dates added to ProcessingDates after the first read
                // do not appear in this list.
                return _orderedProcessingDates ?? (_orderedProcessingDates = ProcessingDates.OrderBy(d => d).ToList());
            }
        }

        public AccrualType AccrualType
        {
            get
            {
                if (!IsInheriting)
                {
                    return _accrualType;
                }

                return ParentItem.AccrualType;
            }
        }

        public int Days
        {
            get
            {
                if (!IsInheriting)
                {
                    return _days;
                }

                return ParentItem.Days;
            }
        }

        public AccrualReference Reference
        {
            get
            {
                if (!IsInheriting)
                {
                    return _reference;
                }

                return ParentItem.Reference;
            }
        }

        public AccrualPeriod Period
        {
            get
            {
                if (!IsInheriting)
                {
                    return _period;
                }

                return ParentItem.Period;
            }
        }

        public DateTime? StartDate
        {
            get
            {
                if (!IsInheriting)
                {
                    return _startDate;
                }

                return ParentItem.StartDate;
            }
        }

        public Guid Id { get; }

        public bool IsInheriting { get; }

        public Guid ParentId { get; }
    }
}
