/*
 * Carries only the inherited project id, telling receivers which project the managed defines
 * change concerns.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ManagedDefines;

[DataContract]
[ProtoContract]
public sealed class ManagedDefinesUpdatedMessage
   : ProjectScopedMessage
{
   public ManagedDefinesUpdatedMessage() : base(Guid.Empty)
   {
   }

   public ManagedDefinesUpdatedMessage(Guid projectId) : base(projectId)
   {
   }
}
