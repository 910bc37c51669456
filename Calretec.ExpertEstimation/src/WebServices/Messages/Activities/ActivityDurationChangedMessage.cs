/*
 * Concrete message for a duration change. All its data, the ActivityDto and its id, is held by
 * ActivityRelatedMessage.
 */
using Calretec.ExpertEstimation.Dtos.Activities;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityDurationChangedMessage : ActivityRelatedMessage
    {
        /// <summary>
        /// Private, for serializers only, and passes Guid.Empty for both ids.
        /// </summary>
        private ActivityDurationChangedMessage() : base(Guid.Empty) { }

        public ActivityDurationChangedMessage(Guid projectId, ActivityDto activity) : base(projectId, activity) { }
    }
}
