/*
 * Abstract base for messages that carry a whole ActivityDto. ProtoInclude tag 1000001 registers
 * ActivityDurationChangedMessage so protobuf-net can write and read it through this base.
 */
using Calretec.ExpertEstimation.Dtos.Activities;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    [ProtoInclude(1000001, typeof(ActivityDurationChangedMessage))]
    public abstract class ActivityRelatedMessage : ProjectScopedMessageForAnEntity
    {
        protected ActivityRelatedMessage() : base(Guid.Empty, Guid.Empty) { }

        protected ActivityRelatedMessage(Guid projectId) : base(projectId, Guid.Empty) { }

        /// <summary>
        /// Reads activity.Id before storing, so a null activity throws NullReferenceException.
        /// </summary>
        protected ActivityRelatedMessage(Guid projectId, ActivityDto activity) : base(projectId, activity.Id)
        {
            Activity = activity;
        }

        /// <summary>
        /// Tag 1750 must stay distinct from the subtype tag 1000001 within this contract.
        /// </summary>
        [DataMember, ProtoMember(1750)]
        public ActivityDto Activity { get; set; }
    }
}
