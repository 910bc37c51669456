/*
 * Request listing resources by name, not id, for copying to the clipboard.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract]
[DataContract]
public class GetResourcesForClipboardRequest : IRequest, IRequestResponse
{
    /// <summary>
    /// A decoded list replaces the empty default rather than extending it.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<string> ResourceNames { get; set; } = new();
}
