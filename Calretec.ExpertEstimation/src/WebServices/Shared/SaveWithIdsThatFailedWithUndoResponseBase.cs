/*
 * Abstract save-response base that adds a list of undo requests of type T, serialized as field
 * 200. The two template update responses registered under tags 10020 and 10021 derive from it.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  [ProtoInclude(10020, typeof(ResourceCalculationTemplate.UpdateTemplateNameResponse))]
  [ProtoInclude(10021, typeof(ResourceCalculationTemplate.UpdateTemplateDescriptionResponse))]
  public abstract class SaveWithIdsThatFailedWithUndoResponseBase<T> : SaveWithIdsThatFailedResponseBase
  {
    [ProtoMember(200)]
    [DataMember]
    public abstract List<T> UndoRequests { get; set; }
  }
}
