/*
 * Extends DeleteResponse with the resource re-insert models produced by a recursive delete.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class RecursiveDeleteResourcesResponse : DeleteResponse
  {
    /// <summary>
    /// OverwriteList makes protobuf-net replace this list rather than append to the default empty
    /// one.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<ResourceReInsertModel> ReInsertModels { get; set; } = new List<ResourceReInsertModel>();
  }
}
