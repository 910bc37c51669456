/*
 * Returns a Guid in tag 1 named UndoableOperationId together with the error and info message
 * lists, for protobuf-net and DataContract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class SubstituteResourceResponse : ResponseBase
  {
    /// <summary>
    /// Guid is a value type, so this field is never null and always has a value to serialize.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public Guid UndoableOperationId { get; set; }

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
