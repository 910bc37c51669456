/*
 * Returns project folder ids as a Guid array under tag 1, alongside the ResponseBase error and
 * info lists at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class GetProjectFolderIdsResponse : ResponseBase
  {
    /// <summary>
    /// Array.Empty supplies a shared zero-length array, so a response with no folders reports none
    /// rather than null.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public Guid[] ProjectFolderIds { get; set; } = Array.Empty<Guid>();

    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
