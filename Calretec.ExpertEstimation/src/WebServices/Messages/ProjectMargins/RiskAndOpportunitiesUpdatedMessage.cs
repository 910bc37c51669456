/*
 * Signals that risk and opportunity data for one project was updated; it carries no payload beyond
 * the project id kept by the ProjectScopedMessage base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectMargins
{
    [DataContract]
    [ProtoContract]
    public sealed class RiskAndOpportunitiesUpdatedMessage : ProjectScopedMessage
    {
        public RiskAndOpportunitiesUpdatedMessage() : base(Guid.Empty)
        {
        }

        public RiskAndOpportunitiesUpdatedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
