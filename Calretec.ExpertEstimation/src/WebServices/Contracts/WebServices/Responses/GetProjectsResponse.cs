/*
 * Returns a list of ProjectMetadataDto entries under tag 1, plus the error and info message lists
 * overridden from ResponseBase at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class GetProjectsResponse : ResponseBase
  {
    /// <summary>
    /// Empty by default, so a response with no projects still holds a list; on protobuf decode
    /// OverwriteList replaces it rather than appending.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<ProjectMetadataDto> ProjectMetadata { get; set; } = new List<ProjectMetadataDto>();

    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
