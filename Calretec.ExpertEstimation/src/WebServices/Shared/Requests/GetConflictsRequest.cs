/*
 * Generic request carrying the clipboard items to paste, typed by a model that must implement
 * IAmAClipboardModel.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared.Requests
{
  [DataContract]
  [ProtoContract]
  public sealed class GetConflictsRequest<TClipboardModel> : IRequest
    where TClipboardModel : IAmAClipboardModel
  {
    /// <summary>
    /// OverwriteList makes deserialization replace the default empty list instead of appending to
    /// it.
    /// </summary>
    [DataMember]
    [ProtoMember(1, OverwriteList = true)]
    public IEnumerable<TClipboardModel> ItemsToPaste { get; set; } = new List<TClipboardModel>();
  }
}
