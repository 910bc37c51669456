/*
 * Request to paste one resource template clipboard model, carrying its name as OriginalName.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceTemplatePasteRequest
{
    [ProtoMember(1)]
    [DataMember]
    public string OriginalName { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public ResourceTemplateClipboardModel ClipboardModel { get; set; }
}
