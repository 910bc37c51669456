/*
 * Returns IsProtected and AllowReadOnlyAccess booleans under tags 1 and 2, along with the error
 * and info message lists overridden from ResponseBase.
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
  public class IsProtectedResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public bool IsProtected { get; set; }

    /// <summary>
    /// Kept as a separate flag from IsProtected; both default to false when not set.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public bool AllowReadOnlyAccess { get; set; }

    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
