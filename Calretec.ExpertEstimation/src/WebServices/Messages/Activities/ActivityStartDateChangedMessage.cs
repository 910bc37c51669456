/*
 * Carries the new start date of one activity within one scenario. It has the same shape as the
 * finish-date message, with StartDate in tag 3.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityStartDateChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember, ProtoMember(2)]
        public Guid ActivityId { get; set; }

        [DataMember, ProtoMember(3)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. It leaves the ids at Guid.Empty and StartDate
        /// at DateTime.MinValue until they are set.
        /// </summary>
        public ActivityStartDateChangedMessage()
            : base(Guid.Empty)
        {
        }

        public ActivityStartDateChangedMessage(Guid projectId, Guid scenarioId, Guid activityId, DateTime startDate)
            : base(projectId)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            StartDate = startDate;
        }
    }
}
