/*
 * Signals that a project's spread option changed. It carries no data beyond the project id given
 * to its base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class SpreadOptionUpdateMessage : ProjectScopedMessage
    {
        public SpreadOptionUpdateMessage() : base(Guid.Empty)
        {
           ;
        }

        public SpreadOptionUpdateMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
