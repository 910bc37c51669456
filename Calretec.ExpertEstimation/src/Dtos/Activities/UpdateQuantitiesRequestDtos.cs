using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    /// <summary>
    /// New quantities of one activity of a cash flow scenario on several dates: Quantities[i] is
    /// the quantity on Dates[i], and null clears it. In a response, the quantities the activity
    /// took.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateQuantitiesRequestDtos
    {
        /// <summary>
        /// Protected constructor serves serializers.
        /// </summary>
        protected UpdateQuantitiesRequestDtos() { }

        public UpdateQuantitiesRequestDtos(Guid scenarioId, Guid activityId, DateTime[] dates, decimal?[] quantities)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            Dates = dates ?? Array.Empty<DateTime>();
            Quantities = quantities ?? Array.Empty<decimal?>();
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid ScenarioId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ActivityId { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public DateTime[] Dates { get; set; } = Array.Empty<DateTime>();

        /// <summary>
        /// Protobuf drops null elements of a repeated field, which would shift the quantities
        /// against their dates, so on that wire only the non-null quantities travel, keyed by their
        /// index (QuantityByIndex).
        /// </summary>
        [ProtoIgnore]
        [DataMember]
        public decimal?[] Quantities { get; set; } = Array.Empty<decimal?>();

        [ProtoMember(4)]
        private Dictionary<int, decimal> QuantityByIndex { get; set; } = new Dictionary<int, decimal>();

        [ProtoBeforeSerialization]
        private void BeforeProtoSerialization()
        {
            QuantityByIndex = (Quantities ?? Array.Empty<decimal?>())
                .Select((quantity, index) => new { quantity, index })
                .Where(item => item.quantity.HasValue)
                .ToDictionary(item => item.index, item => item.quantity.Value);
        }

        [ProtoAfterDeserialization]
        private void AfterProtoDeserialization()
        {
            var length = Math.Max(Dates?.Length ?? 0, QuantityByIndex.Count == 0 ? 0 : QuantityByIndex.Keys.Max() + 1);
            Quantities = new decimal?[length];
            foreach (var item in QuantityByIndex)
            {
                Quantities[item.Key] = item.Value;
            }
        }
    }
}
