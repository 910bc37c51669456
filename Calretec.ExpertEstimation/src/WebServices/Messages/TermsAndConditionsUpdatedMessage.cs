/*
 * Signals that a project's terms and conditions were updated. It carries nothing beyond the
 * project id passed to its base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class TermsAndConditionsUpdatedMessage : ProjectScopedMessage
    {
        public TermsAndConditionsUpdatedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TermsAndConditionsUpdatedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
