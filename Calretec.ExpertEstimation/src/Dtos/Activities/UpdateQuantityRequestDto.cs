using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    /// <summary>
    /// The new quantity of one activity of a cash flow scenario on one date; null clears it. In a response, the quantity the activity took.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateQuantityRequestDto
    {
        /// <summary>
        /// Protected constructor serves serializers.
        /// </summary>
        protected UpdateQuantityRequestDto() { }

        public UpdateQuantityRequestDto(Guid scenarioId, Guid activityId, DateTime date, decimal? quantity)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            Date = date;
            Quantity = quantity;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid ScenarioId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ActivityId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public DateTime Date { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal? Quantity { get; set; }
    }
}
