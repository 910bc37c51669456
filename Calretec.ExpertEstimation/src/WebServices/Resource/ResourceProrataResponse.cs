/*
 * Carries a list of ResourcePasteRequestDto items in tag 1 with the error and info message lists;
 * one constructor leaves the defaults and the other fills the list from its argument.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class ResourceProrataResponse : ResponseBase
  {
    /// <summary>
    /// Leaves OriginalResources as the initialized empty list.
    /// </summary>
    public ResourceProrataResponse()
    {
    }

    /// <summary>
    /// Replaces the default list with the given reference, not a copy; passing null leaves the
    /// property null.
    /// </summary>
    public ResourceProrataResponse(List<ResourcePasteRequestDto> originalResources)
    {
      OriginalResources = originalResources;
    }

    [ProtoMember(1)]
    [DataMember]
    public List<ResourcePasteRequestDto> OriginalResources { get; set; } = new List<ResourcePasteRequestDto>();

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
