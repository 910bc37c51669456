/*
 * Pairs a spread group id with its new name, satisfying IIdentifiable. The protected constructor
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
  public class UpdateSpreadGroupNameRequestDto : IIdentifiable
  {
    protected UpdateSpreadGroupNameRequestDto() { }

    public UpdateSpreadGroupNameRequestDto(Guid id, string name)
    {
      Id = id;
      Name = name;
    }

    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string Name { get; set; }
  }
}
