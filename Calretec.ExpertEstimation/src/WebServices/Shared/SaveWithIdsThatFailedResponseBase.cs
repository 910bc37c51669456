/*
 * Abstract base for save responses that report failures per item. It maps each failed item id to
 * its messages, and success means the map is null or empty.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  [ProtoInclude(10000, typeof(SaveWithIdsThatFailedWithUndoResponseBase<>))]
  public abstract class SaveWithIdsThatFailedResponseBase : IResponse
  {
    protected SaveWithIdsThatFailedResponseBase()
    {
      FailedUpdatedItems = new Dictionary<Guid, string[]>();
    }

    [ProtoMember(1000)]
    [DataMember]
    public abstract Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

    /// <summary>
    /// Example: one entry with any message array gives Count 1, so Success is false.
    /// </summary>
    [ProtoIgnore]
    public bool Success => FailedUpdatedItems == null || FailedUpdatedItems.Count == 0;
  }
}
