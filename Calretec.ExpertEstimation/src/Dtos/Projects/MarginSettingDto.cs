/*
 * Describes one margin applied to a schedule: the schedule's Guid, a margin type, the kind of
 * items it applies to, and a decimal value.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{

  [ProtoContract]
  [DataContract]
  public class MarginSettingDto
  {
    /// <summary>
    /// This constructor is used by the serializers, and the properties keep their defaults
    /// (Guid.Empty, zero enum values, 0m) until they are set.
    /// </summary>
    public MarginSettingDto()
    {
    }

    public MarginSettingDto(Guid scheduleId, MarginType marginType, 
      ApplyMarginToItemType toItemType, decimal marginValue)
    {
      ScheduleId = scheduleId;
      MarginType = marginType;
      ToItemType = toItemType;
      MarginValue = marginValue;
    }

    [ProtoMember(1)]
    [DataMember]
    public Guid ScheduleId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public MarginType MarginType { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public ApplyMarginToItemType ToItemType { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public decimal MarginValue { get; set; }
  }
}
