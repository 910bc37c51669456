/*
 * Request naming a linked project and the resource ids to fetch from it for the clipboard, with a
 * byte payload named AccessPayload.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract]
[DataContract]
public class GetLinkedResourcesForClipboardRequest : IRequest, IRequestResponse
{
    [ProtoMember(1)]
    [DataMember]
    public Guid LinkedProjectId { get; set; }

    [ProtoMember(2, OverwriteList = true)]
    [DataMember]
    public byte[] AccessPayload { get; set; } = Array.Empty<byte>();

    /// <summary>
    /// With OverwriteList, a decoded list replaces the list created by new() instead of being
    /// merged into it; if the field is absent, the empty default stays.
    /// </summary>
    [ProtoMember(3, OverwriteList = true)]
    [DataMember]
    public List<Guid> ResourceIds { get; set; } = new();
}
