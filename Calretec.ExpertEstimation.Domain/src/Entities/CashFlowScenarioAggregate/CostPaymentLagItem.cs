using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// ValueObject that holds the options for how you want Cost Payment Lag to be calculated.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CostPaymentLagItemSurrogate))]
    public class CostPaymentLagItem : ICostPaymentLagItem, IGetPersisted
    {
        public CostPaymentLagItem()
        {
             
        }
        public CostPaymentLagItem(Guid id) : this()
        {
            Id = id;
            // A new item defaults to a seven-unit delay and inherits its setting.
            CostDelay = 7;
            IsInheriting = true;
        }
        [JsonConstructor]
        public CostPaymentLagItem(Guid id, bool isInheriting, int costDelay) : this()
        {
            Id = id;
            IsInheriting = isInheriting;
            CostDelay = costDelay;
        }

        public CostPaymentLagItem(ICostPaymentLagItem costPaymentLagItem) : this(costPaymentLagItem.Id, costPaymentLagItem.IsInheriting, costPaymentLagItem.CostDelay)
        {

        }

        public Guid Id { get; }
        public bool IsInheriting { get; }
        public int CostDelay { get; }

        /// <summary>
        /// Mixes the same three fields that Equals compares, keeping equal items' hashes equal.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = Id.GetHashCode().ShiftAndWrapHashCode(CostDelay.GetHashCode());
            return hashCode.ShiftAndWrapHashCode(IsInheriting.GetHashCode());
        }


        public override bool Equals(object obj)
        {
            var item = obj as CostPaymentLagItem;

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

            // If CostDelay is different return false.
            if (item.CostDelay != CostDelay)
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
