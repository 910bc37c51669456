/*
 * Signals that a project's take-off defines were updated. No data travels beyond the project id
 * given to the base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffDefinesUpdatedMessage : ProjectScopedMessage
    {
        // Required for serialization
        public TakeOffDefinesUpdatedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffDefinesUpdatedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
