/*
 * Extends DeleteResponse with the folder re-insert models produced by a delete.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class DeleteFolderResponse : DeleteResponse
  {
    /// <summary>
    /// OverwriteList makes protobuf-net replace this initialized list instead of appending to it
    /// when deserializing.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<ResourceFolderReInsertModel> ReInsertModels { get; set; } = new List<ResourceFolderReInsertModel>();
  }
}
