/*
 * Carries a newly returned FolderDto together with the error and info message lists, and is marked
 * for both protobuf-net and DataContract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class AddCategoryFolderResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public FolderDto NewFolder { get; set; }

    /// <summary>
    /// The message lists use tags 1000 and 1001, apart from the payload tag 1, and start empty on a
    /// newly constructed instance.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
