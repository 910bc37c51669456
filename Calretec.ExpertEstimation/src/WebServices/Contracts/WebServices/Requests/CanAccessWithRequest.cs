/*
 * Asks about access to the project identified by ProjectId, supplying an opaque byte payload
 * alongside it as protobuf tags 1 and 2.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class CanAccessWithRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid ProjectId { get; set; }

    /// <summary>
    /// Defaults to a zero-length array, so a locally built request without a payload holds no null.
    /// </summary>
    [ProtoMember(2, OverwriteList = true)]
    [DataMember]
    public byte[] AccessPayload { get; set; } = Array.Empty<byte>();
  }
}
