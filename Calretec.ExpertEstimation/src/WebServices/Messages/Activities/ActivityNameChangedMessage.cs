/*
 * Announces a new activity name within one scenario.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityNameChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember, ProtoMember(2)]
        public Guid ActivityId { get; set; }

        /// <summary>
        /// A null name is not written by protobuf-net, so the reader's property stays null.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public string ActivityName { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. The ids stay Guid.Empty and the name stays
        /// null until filled.
        /// </summary>
        public ActivityNameChangedMessage()
            : base(Guid.Empty)
        {
        }

        public ActivityNameChangedMessage(Guid projectId, Guid scenarioId, Guid activityId, string activityName)
            : base(projectId)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            ActivityName = activityName;
        }
    }
}
