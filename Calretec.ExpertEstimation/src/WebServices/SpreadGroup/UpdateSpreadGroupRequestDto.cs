/*
 * Links a schedule item, identified by the constructor's id argument, to a spread group.
 * SpreadGroupId is nullable, so a request may carry no group.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
  [ProtoContract]
  [DataContract]
  public class UpdateSpreadGroupRequestDto
  {
    protected UpdateSpreadGroupRequestDto() { }

    public UpdateSpreadGroupRequestDto(Guid id, Guid? spreadGroupId)
    {
      ScheduleItemId = id;
      SpreadGroupId = spreadGroupId;
    }

    [ProtoMember(1)]
    [DataMember]
    public Guid ScheduleItemId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public Guid? SpreadGroupId { get; set; }
  }
}
