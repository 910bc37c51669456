/*
 * Returns a SupportedEnvironment value under tag 1, together with error and info message lists
 * overridden from ResponseBase so that they carry this type's protobuf and data-contract
 * attributes.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class GetEnvironmentResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public SupportedEnvironment SupportedEnvironment { get; set; }

    /// <summary>
    /// Lists start empty so messages can be added without a null check. DataContractSerializer
    /// skips initializers, so there an absent list stays null.
    /// </summary>
    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
