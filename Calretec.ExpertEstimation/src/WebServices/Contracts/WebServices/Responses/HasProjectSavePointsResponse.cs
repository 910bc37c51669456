/*
 * Returns one HasProjectSavePoints boolean under tag 1, plus the error and info message lists this
 * type overrides from ResponseBase.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class HasProjectSavePointsResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public bool HasProjectSavePoints { get; set; }

    /// <summary>
    /// Empty by default so errors can be appended without a null check; protobuf decoding replaces
    /// it because of OverwriteList.
    /// </summary>
    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
