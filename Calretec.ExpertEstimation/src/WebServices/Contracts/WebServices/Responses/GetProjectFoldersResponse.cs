/*
 * Returns a list of ProjectFolderDto under tag 1, with the error and info message lists overridden
 * from ResponseBase at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class GetProjectFoldersResponse : ResponseBase
  {
    /// <summary>
    /// These three members omit OverwriteList, so protobuf-net adds decoded items to the list
    /// already held. Starting from the initializer's empty list, the decoded content comes out the
    /// same.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public List<ProjectFolderDto> ProjectFolders { get; set; } = new List<ProjectFolderDto>();
    
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
