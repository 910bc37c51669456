/*
 * Transfer object holding one item's nomination settings: the nomination type and value, an
 * optional locked sell rate, six flags for which cost layers the item receives, and zero-sell
 * text. It is the value type of the bulk nomination message's dictionary.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostScheduleItemNominationChangedDto
{
   /// <summary>
   /// Needed by serializers, which then fill the properties, including the flags with private
   /// setters.
   /// </summary>
   public DirectCostScheduleItemNominationChangedDto()
   {
   }

   /// <summary>
   /// Assigns each argument to the property of the same name. Callers must keep the order of the
   /// six adjacent bool parameters, since swapped flags still compile.
   /// </summary>
   public DirectCostScheduleItemNominationChangedDto(
      NominationType nominationType,
      decimal nominationValue,
      decimal? lockedSellRate,
      bool receivesOverhead,
      bool receivesMargin,
      bool receivesPreAdjustments,
      bool receivesPostAdjustments,
      bool receivesHiddenItem,
      bool receivesRiskAndOpportunities,
      string zeroSellText
   )
   {
      NominationType = nominationType;
      NominationValue = nominationValue;
      LockedSellRate = lockedSellRate;
      ReceivesOverhead = receivesOverhead;
      ReceivesMargin = receivesMargin;
      ReceivesPostAdjustments = receivesPostAdjustments;
      ReceivesPreAdjustments = receivesPreAdjustments;
      ReceivesHiddenItem = receivesHiddenItem;
      ReceivesRiskAndOpportunities = receivesRiskAndOpportunities;
      ZeroSellText = zeroSellText;
   }

   [DataMember]
   [ProtoMember(1)]
   public NominationType NominationType { get; set; }

   [DataMember]
   [ProtoMember(2)]
   public decimal NominationValue { get; set; }

   [DataMember]
   [ProtoMember(3)]
   public decimal? LockedSellRate { get; set; }

   /// <summary>
   /// Tags 4 to 8 have private setters, so outside the class only the constructor or a serializer
   /// sets them.
   /// </summary>
   [DataMember]
   [ProtoMember(4)]
   public bool ReceivesOverhead { get; private set; }

   [DataMember]
   [ProtoMember(5)]
   public bool ReceivesMargin { get; private set; }

   [DataMember]
   [ProtoMember(6)]
   public bool ReceivesPreAdjustments { get; private set; }

   [DataMember]
   [ProtoMember(7)]
   public bool ReceivesPostAdjustments { get; private set; }

   [DataMember]
   [ProtoMember(8)]
   public bool ReceivesHiddenItem { get; private set; }

   [DataMember]
   [ProtoMember(9)]
   public bool ReceivesRiskAndOpportunities { get; set; }

   [DataMember]
   [ProtoMember(10)]
   public string ZeroSellText { get; set; }
}
