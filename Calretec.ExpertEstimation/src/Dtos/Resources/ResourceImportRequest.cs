/*
 * Request to import one exported resource. It says how to handle a name clash and whether to keep
 * the exported id.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract, DataContract]
public class ResourceImportRequest
{
    /// <summary>
    /// Resource is the export model itself, not a DTO, so the import reads the same shape that
    /// export writes.
    /// </summary>
    [ProtoMember(1), DataMember]
    public ResourceExportModel Resource { get; set; }

    [ProtoMember(2), DataMember]
    public ResourceNameConflictResolution NameConflictResolution { get; set; }

    [ProtoMember(3), DataMember]
    public bool KeepId { get; set; }
}
