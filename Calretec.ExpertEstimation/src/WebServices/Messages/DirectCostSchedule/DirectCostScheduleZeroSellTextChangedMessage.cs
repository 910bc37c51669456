/*
 * Reports a zero-sell text change for one entity. It derives from the plain project base and
 * carries the entity id as its own tag-1 member, alongside the text.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostScheduleZeroSellTextChangedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleZeroSellTextChangedMessage() : base(Guid.Empty)
   {
   }

   public DirectCostScheduleZeroSellTextChangedMessage(Guid projectId, Guid entityId, string zeroSellText) : base(
      projectId)
   {
      EntityId = entityId;
      ZeroSellText = zeroSellText;
   }

   [DataMember]
   [ProtoMember(1)]
   public Guid EntityId { get; set; }

   [DataMember]
   [ProtoMember(2)]
   public string ZeroSellText { get; set; }
}
