/*
 * Carries the new finish date of one activity within one scenario of a project.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityFinishDateChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Public parameterless constructor for serializers. It leaves the ids at Guid.Empty and
        /// FinishDate at DateTime.MinValue until they are set.
        /// </summary>
        public ActivityFinishDateChangedMessage() : base(Guid.Empty)
        {
        }

        public ActivityFinishDateChangedMessage(Guid projectId, Guid scenarioId, Guid activityId, DateTime finishDate) : base(projectId)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            FinishDate = finishDate;
        }

        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember, ProtoMember(2)]
        public Guid ActivityId { get; set; }

        /// <summary>
        /// Stored exactly as the sender passes it. Nothing here adjusts its Kind or time zone.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public DateTime FinishDate { get; set; }
    }
}
