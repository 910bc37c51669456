/*
 * Notifies listeners that a cost schedule item's resource changed. The base holds the project and
 * item ids, and the message can carry an optional client id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

[DataContract]
[ProtoContract]
public sealed class CostScheduleItemResourceChangedMessage
   : ProjectScopedMessageForAnEntity
{
   public CostScheduleItemResourceChangedMessage() : base(Guid.Empty, Guid.Empty)
   {
   }

   public CostScheduleItemResourceChangedMessage(Guid projectId, Guid costScheduleItemId, Guid? resourceId) : base(
      projectId,
      costScheduleItemId
   )
   {
      ResourceId = resourceId;
   }

   public CostScheduleItemResourceChangedMessage(
      Guid projectId,
      int clientId,
      Guid costScheduleItemId,
      Guid? resourceId
   ) : this(projectId, costScheduleItemId, resourceId)
   {
      ClientId = clientId;
   }

   /// <summary>
   /// The constructor passes a null value through unchanged, so receivers must handle a missing
   /// resource.
   /// </summary>
   [DataMember]
   [ProtoMember(1)]
   public Guid? ResourceId { get; set; }
}
