/*
 * Describes one resource template conflict by template name, with the new and existing templates'
 * differences as two strings.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceTemplateConflictDto
{
    [ProtoMember(1)]
    [DataMember]
    public string ResourceTemplateName { get; set; }

    /// <summary>
    /// Each side's differences are stored as a single string, not as structured data.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public string NewTemplateDifferences { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public string ExistingTemplateDifferences { get; set; }
}
