/*
 * Defines two messages that tell project listeners a single cost schedule item has a new set of
 * defines. One carries a managed define list and the other a question define list. Both pair the
 * item id with the whole list object and expose the values through private setters.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule
{
    [DataContract]
    [ProtoContract]
    public sealed class ScheduleItemManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// An empty project id lets serializers build an instance before filling in its members.
        /// </summary>
        public ScheduleItemManagedDefinesUpdatedMessage() : base(Guid.Empty)
        {
        }

        public ScheduleItemManagedDefinesUpdatedMessage(Guid projectId, Guid costScheduleItemId, ManagedDefineListDto managedDefines)
            : base(projectId)
        {
            CostScheduleItemId = costScheduleItemId;
            ManagedDefines = managedDefines;
        }

        /// <summary>
        /// The private setter keeps the value fixed for callers after construction while still
        /// letting both serializers write it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid CostScheduleItemId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public ManagedDefineListDto ManagedDefines { get; private set; }
    }

    [DataContract]
    [ProtoContract]
    public sealed class ScheduleItemQuestionDefinesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Mirrors the managed-define message, using the same field numbers for the item id and the
        /// list.
        /// </summary>
        public ScheduleItemQuestionDefinesUpdatedMessage() : base(Guid.Empty)
        {
        }

        public ScheduleItemQuestionDefinesUpdatedMessage(Guid projectId, Guid costScheduleItemId, QuestionDefineListDto questionDefines)
            : base(projectId)
        {
            CostScheduleItemId = costScheduleItemId;
            QuestionDefines = questionDefines;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid CostScheduleItemId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public QuestionDefineListDto QuestionDefines { get; private set; }
    }
}
