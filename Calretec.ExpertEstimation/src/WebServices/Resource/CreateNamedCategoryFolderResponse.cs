/*
 * Carries a newly returned FolderDto with the error and info message lists, and can be serialized
 * by protobuf-net or the DataContract serializer.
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
  public class CreateNamedCategoryFolderResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public FolderDto NewFolder { get; set; }

    /// <summary>
    /// Tags 1000 and 1001 keep these inherited lists apart from payload tag 1; both start empty
    /// when the object is constructed.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
