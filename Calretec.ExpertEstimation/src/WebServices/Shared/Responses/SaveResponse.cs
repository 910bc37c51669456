/*
 * Response to a save, holding a list of rejection reasons; a null or empty list means the save
 * succeeded.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Shared.Responses
{
  [ProtoContract]
  [DataContract]
  public sealed class SaveResponse : ISaveResponse
  {
    public SaveResponse()
      => ReasonsWhySaveWasRejected = new List<string>();
    
    /// <summary>
    /// Wraps one message in a list of capacity 1, so Success is false for this instance.
    /// </summary>
    public SaveResponse(string errorMessage) =>
      ReasonsWhySaveWasRejected = new List<string>(1) { errorMessage };
    
    [ProtoMember(100)]
    [DataMember]
    public List<string> ReasonsWhySaveWasRejected { get; set; }
    
    /// <summary>
    /// Computed and not serialized, so only the reasons list travels over the wire.
    /// </summary>
    [ProtoIgnore]
    public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();
  }
}
