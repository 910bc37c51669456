/*
 * Extends DeleteResponse with the resource re-insert models produced by a delete.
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
  public class DeleteResourcesResponse : DeleteResponse
  {
    /// <summary>
    /// OverwriteList makes protobuf-net replace the default empty list rather than append decoded
    /// items to it.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<ResourceReInsertModel> ReInsertModels { get; set; } = new List<ResourceReInsertModel>();
  }
}
