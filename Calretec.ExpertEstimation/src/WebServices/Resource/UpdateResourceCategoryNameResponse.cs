/*
 * Returns a string in tag 1 named OldName beside the error and info message lists; one constructor
 * leaves it null and the other sets it from its argument.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class UpdateResourceCategoryNameResponse : ResponseBase
  {
    /// <summary>
    /// Leaves OldName null and the message lists empty.
    /// </summary>
    public UpdateResourceCategoryNameResponse()
    {
    }

    /// <summary>
    /// Stores the given string as OldName; null is accepted and kept.
    /// </summary>
    public UpdateResourceCategoryNameResponse(string oldName)
    {
      OldName = oldName;
    }

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1)]
    [DataMember]
    public string OldName { get; set; }
  }
}
