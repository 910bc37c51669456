/*
 * Sends a list of folder ids under protobuf tag 1 as its only content.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class GetFoldersRequest : IRequest
  {
    /// <summary>
    /// Starts empty so callers can add ids directly; OverwriteList makes decoding replace this list
    /// rather than extend it.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<Guid> FolderIds { get; set; } = new List<Guid>();
  }
}
