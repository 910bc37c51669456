/*
 * Data for restoring the resource schedule from the clipboard: ids to remove, names added and
 * changed, and the schedule export model with the data to restore.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[Serializable, ProtoContract, DataContract]
public class RestoreResourceScheduleClipboardDto
{
    /// <summary>
    /// The constructor fills all four members, so none of them is null unless a caller or decoder
    /// sets it so.
    /// </summary>
    public RestoreResourceScheduleClipboardDto()
    {
        // Removed resources are tracked by Guid, while new and modified ones are tracked by name
        // string.
        RemoveResources = new List<Guid>();
        NewResources = new List<string>();
        ModifiedResources = new List<string>();
        ResourceData = new ResourceScheduleExportModel();
    }

    [ProtoMember(1), DataMember]
    public List<Guid> RemoveResources { get; set; }

    [ProtoMember(2), DataMember]
    public List<string> NewResources { get; set; }

    [ProtoMember(3), DataMember]
    public List<string> ModifiedResources { get; set; }

    [ProtoMember(4), DataMember]
    public ResourceScheduleExportModel ResourceData { get; set; }
}
