using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// ValueObject that holds the options for how you want Cost Payment Processing to be calculated.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CostPaymentProcessingItemSurrogate))]
    public class CostPaymentProcessingItem : ICostPaymentProcessingItem, ICashFlowScenarioAccrualOptions, IGetPersisted
    {
        public CostPaymentProcessingItem()
        {
             
        }
        public CostPaymentProcessingItem(Guid id) : this()
        {
            Id = id;
            // A new item defaults to daily accrual and does not inherit; Days, Reference, Period
            // and StartDate keep their defaults.
            AccrualType = AccrualType.Regular;
            IsInheriting = false;
        }
        
        /// <summary>
        /// Casts read the accrual members through ICashFlowScenarioAccrualOptions, so values come
        /// from that interface's implementation on the source.
        /// </summary>
        public CostPaymentProcessingItem(ICostPaymentProcessingItem costPaymentProcessingItem) 
            : this(costPaymentProcessingItem.Id, ((ICashFlowScenarioAccrualOptions)costPaymentProcessingItem).AccrualType, ((ICashFlowScenarioAccrualOptions)costPaymentProcessingItem).Days, 
                ((ICashFlowScenarioAccrualOptions)costPaymentProcessingItem).Reference, ((ICashFlowScenarioAccrualOptions)costPaymentProcessingItem).Period, ((ICashFlowScenarioAccrualOptions)costPaymentProcessingItem).StartDate, costPaymentProcessingItem.IsInheriting)
        {

        }

        [JsonConstructor]
        public CostPaymentProcessingItem(Guid id, AccrualType accrualType, int days, AccrualReference reference, AccrualPeriod period, DateTime? startDate, bool isInheriting) : this()
        {
            Id = id;
            AccrualType = accrualType;
            Days = days;
            Reference = reference;
            Period = period;
            StartDate = startDate;
            IsInheriting = isInheriting;
        }

        public AccrualType AccrualType { get; }
        public int Days { get; }
        public AccrualReference Reference { get; }
        public AccrualPeriod Period { get; }
        public DateTime? StartDate { get; }
        public Guid Id { get; }
        public bool IsInheriting { get; }

        /// <summary>
        /// Covers every field that Equals compares, StartDate included, so equal items always hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = Id.GetHashCode()
                .ShiftAndWrapHashCode(AccrualType.GetHashCode())
                .ShiftAndWrapHashCode(Days.GetHashCode())
                .ShiftAndWrapHashCode(Reference.GetHashCode())
                .ShiftAndWrapHashCode(Period.GetHashCode())
                .ShiftAndWrapHashCode(IsInheriting.GetHashCode())
                .ShiftAndWrapHashCode(StartDate.HasValue ? StartDate.GetValueOrDefault().GetHashCode() : 1);

            return hashCode;
        }


        public override bool Equals(object obj)
        {
            var item = obj as CostPaymentProcessingItem;

            // If parameter is null return false.
            if (item == null)
            {
                return false;
            }

            // If they both point to the same object return true.
            if (ReferenceEquals(this, item))
            {
                return true;
            }

            // If id is a different value return false.
            if (item.Id.CompareTo(Id) != 0)
            {
                return false;
            }

            // If AccrualType is different return false.
            if (item.AccrualType != AccrualType)
            {
                return false;
            }

            // If Days is different return false.
            if (item.Days != Days)
            {
                return false;
            }

            // If Reference is different return false.
            if (item.Reference != Reference)
            {
                return false;
            }

            // If Period is different return false.
            if (item.Period != Period)
            {
                return false;
            }

            // If StartDate is different return false.
            if (item.StartDate != StartDate)
            {
                return false;
            }

            // If IsInheriting is different return false.
            if (item.IsInheriting != IsInheriting)
            {
                return false;
            }

            // If all else is true, they are equal.
            return true;
        }
    }
}
