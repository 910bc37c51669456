/*
 * Signals that a take-off in a project changed. The changed take-off's id is set through the
 * property after construction.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffChangedMessage : ProjectScopedMessage
    {
        public TakeOffChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffChangedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Stays Guid.Empty unless it is assigned.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid UpdatedTakeOffId { get; set; }
    }
}
