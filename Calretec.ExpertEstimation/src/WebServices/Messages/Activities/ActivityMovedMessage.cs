/*
 * Reports that an activity in a scenario was shifted, carrying the shift amount and the resulting
 * start and finish dates.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityMovedMessage : ProjectScopedMessage
    {
        public ActivityMovedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Stores each value as given. Nothing here derives the dates from the offset or checks
        /// that the three agree.
        /// </summary>
        public ActivityMovedMessage(Guid projectId, Guid scenarioId, Guid activityId, int offset, DateTime startDate, DateTime finishDate) : base(projectId)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            Offset = offset;
            StartDate = startDate;
            FinishDate = finishDate;
        }

        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember, ProtoMember(2)]
        public Guid ActivityId { get; set; }

        /// <summary>
        /// Private setter, so after construction only a serializer can change Offset. The other
        /// four properties stay open to any caller.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public int Offset { get; private set; }

        [DataMember, ProtoMember(4)]
        public DateTime StartDate { get; set; }

        [DataMember, ProtoMember(5)]
        public DateTime FinishDate { get; set; }
    }
}
