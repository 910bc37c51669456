/*
 * Pairs a spread group id with its new unit, satisfying IIdentifiable. The protected constructor
 * leaves both values unset for serializers.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
  [ProtoContract]
  [DataContract]
  public class UpdateSpreadGroupUnitRequestDto : IIdentifiable
  {
    protected UpdateSpreadGroupUnitRequestDto() { }

    public UpdateSpreadGroupUnitRequestDto(Guid id, string unit)
    {
      Id = id;
      Unit = unit;
    }

    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string Unit { get; set; }
  }
}
