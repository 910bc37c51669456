/*
 * Signal-only message saying that cash-flow resource usage results were calculated for a project.
 * It adds no members beyond what the base class takes.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowResourceUsage
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowResourceUsageResultsCalculatedMessage : ProjectScopedMessage
    {
        public CashFlowResourceUsageResultsCalculatedMessage()
            : base(Guid.Empty)
        {
        }

        public CashFlowResourceUsageResultsCalculatedMessage(Guid projectId)
            : base(projectId)
        {
        }
    }
}
