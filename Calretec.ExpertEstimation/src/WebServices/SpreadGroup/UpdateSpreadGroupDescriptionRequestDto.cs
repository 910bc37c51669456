/*
 * Pairs a spread group id with its new description, and the id satisfies IIdentifiable. The
 * protected constructor leaves both values unset for serializers.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
  [ProtoContract]
  [DataContract]
  public class UpdateSpreadGroupDescriptionRequestDto : IIdentifiable
  {
    protected UpdateSpreadGroupDescriptionRequestDto() { }

    public UpdateSpreadGroupDescriptionRequestDto(Guid id, string description)
    {
      Id = id;
      Description = description;
    }

    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string Description { get; set; }
  }
}
