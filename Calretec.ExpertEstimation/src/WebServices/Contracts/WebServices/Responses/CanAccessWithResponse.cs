/*
 * Answers with one CanAccess flag under tag 1, plus the ErrorMessages and InfoMessages lists
 * overridden from ResponseBase, so they carry this type's serializer attributes.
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
  public class CanAccessWithResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public bool CanAccess { get; set; }

    /// <summary>
    /// Tags 1000 and 1001 keep the shared message lists clear of the low tags used for this
    /// response's own fields.
    /// </summary>
    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
