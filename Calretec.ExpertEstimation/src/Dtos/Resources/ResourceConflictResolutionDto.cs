/*
 * Describes one resource clash found during a paste. It holds the resource and parent names, the
 * pasted and existing project versions, three keep flags and a resolved marker.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceConflictResolutionDto
{
    [ProtoMember(1)]
    [DataMember]
    public string ResourceName { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string ParentResourceName { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public ResourceClipboardModel PastedResource { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public ResourceClipboardModel ProjectResource { get; set; }

    /// <summary>
    /// KeepFromPaste, KeepFromProject and KeepFromBoth are separate booleans, and this class does
    /// not enforce that exactly one of them is true.
    /// </summary>
    [ProtoMember(5)]
    [DataMember]
    public bool KeepFromPaste { get; set; }

    [ProtoMember(6)]
    [DataMember]
    public bool KeepFromProject { get; set; }

    [ProtoMember(7)]
    [DataMember]
    public bool KeepFromBoth { get; set; }

    /// <summary>
    /// Starts false. The initializer matches the default bool value.
    /// </summary>
    [ProtoMember(8)]
    [DataMember]
    public bool Resolved { get; set; } = false;
}
