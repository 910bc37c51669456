/*
 * Reports one activity's quantity on one date in a scenario. It is the single-value counterpart of
 * ActivityQuantitiesChangedMessage.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityQuantityChangedMessage : ProjectScopedMessage
    {
        public ActivityQuantityChangedMessage() : base(Guid.Empty)
        {
        }

        public ActivityQuantityChangedMessage(Guid projectId, Guid scenarioId, Guid activityId, DateTime date, decimal? quantity) : base(projectId)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            Date = date;
            Quantity = quantity;
        }

        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember, ProtoMember(2)]
        public Guid ActivityId { get; set; }

        /// <summary>
        /// Private setter, so the date is fixed once constructed, while the other properties stay
        /// public.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public DateTime Date { get; private set; }

        /// <summary>
        /// Nullable, so "no quantity" is kept apart from zero. protobuf-net writes nothing for
        /// null, and the reader leaves it null.
        /// </summary>
        [DataMember, ProtoMember(4)]
        public decimal? Quantity { get; set; }
    }
}
