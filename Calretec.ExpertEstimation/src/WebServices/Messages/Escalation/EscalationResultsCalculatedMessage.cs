/*
 * Carries nothing beyond the inherited project id, so receivers learn only which project the event
 * concerns.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Escalation;

[DataContract]
[ProtoContract]
public sealed class EscalationResultsCalculatedMessage
   : ProjectScopedMessage
{
   public EscalationResultsCalculatedMessage() : base(Guid.Empty)
   {
   }

   public EscalationResultsCalculatedMessage(Guid projectId) : base(projectId)
   {
   }
}
