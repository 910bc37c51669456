/*
 * Reports a new zero-sell text for one direct cost schedule item. The entity-scoped base holds the
 * project and item ids.
 */
using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostScheduleItemZeroSellTextChangedMessage
   : ProjectScopedMessageForAnEntity
{
   public DirectCostScheduleItemZeroSellTextChangedMessage() : base(Guid.Empty, Guid.Empty)
   {
   }

   public DirectCostScheduleItemZeroSellTextChangedMessage(Guid projectId, Guid entityId, string zeroSellText) : base(projectId, entityId)
   {
      ZeroSellText = zeroSellText;
   }

   /// <summary>
   /// The setter is private, so only the constructor or a serializer assigns it.
   /// </summary>
   [DataMember]
   [ProtoMember(1)]
   public string ZeroSellText { get; private set; }
}
