/*
 * Holds the plain transfer objects for project management: the outcome of a project delete, the
 * options and request shapes for a Jobpac export and its validation, and the fields for creating a
 * project. No class here has a base type or any logic, so each serializes on its own, with member
 * tags starting at 1, for both protobuf-net and DataContractSerializer.
 */
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement;

[ProtoBuf.ProtoContract]
[System.Runtime.Serialization.DataContract]
public class ProjectDeleteResultDto
{
    /// <summary>
    /// Success here is a stored flag set by the sender, unlike the save responses whose Success is
    /// computed from a reason list. Message has no default and may be null.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(1)]
    public bool Success { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(2)]
    public string Message { get; set; }
}

[ProtoBuf.ProtoContract]
[System.Runtime.Serialization.DataContract]
public class JobpacExportOptionsDto
{
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(1, OverwriteList = true)]
    public Calretec.ExpertEstimation.Dtos.EntitySelectionDto[] CodeSets { get; set; } = Array.Empty<Calretec.ExpertEstimation.Dtos.EntitySelectionDto>();

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(2, OverwriteList = true)]
    public Calretec.ExpertEstimation.Dtos.Resources.FolderDto[] Folders { get; set; } = Array.Empty<FolderDto>();
}

[ProtoBuf.ProtoContract]
[System.Runtime.Serialization.DataContract]
public class CreateProjectDto
{
    /// <summary>
    /// BasedOn can be null, while FolderId is a plain Guid that reads as Guid.Empty when unset.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(1)]
    public System.Guid? BasedOn { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(2)]
    public string ProjectName { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(3)]
    public string ProjectDescription { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(4)]
    public string ProjectTenderNumber { get; set; }

    /// <summary>
    /// Both enum fields are written as integers, so renumbering ProjectType or ProjectProductType
    /// changes what existing peers read.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(5)]
    public Calretec.ExpertEstimation.Enums.ProjectType ProjectType { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(6)]
    public Calretec.ExpertEstimation.Enums.ProjectProductType ProjectProductType { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(7)]
    public System.Guid FolderId { get; set; }

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(8)]
    public string ProjectNameForReporting { get; set; }
}

[ProtoBuf.ProtoContract]
[System.Runtime.Serialization.DataContract]
public class JobpacExportDto
{

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(1)]
    public System.Guid? CodeSetId { get; set; }

    /// <summary>
    /// ResourceTypeMapping starts empty, so under protobuf-net a request with no mappings still
    /// yields an empty dictionary rather than null.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(2)]
    public Dictionary<Guid, string> ResourceTypeMapping { get; set; } = new();

    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(3)]
    public string ExportFilePath { get; set; }

    /// <summary>
    /// OverwriteList makes the received payload replace the empty default array instead of being
    /// appended to it.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(4, OverwriteList = true)]
    public byte[] AccessPayLoad { get; set; } = Array.Empty<byte>();
}

[ProtoBuf.ProtoContract]
[System.Runtime.Serialization.DataContract]
public class JobpacExportValidationDto
{
    /// <summary>
    /// Validation carries only the code set id, which stays null when unset.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [ProtoBuf.ProtoMember(1)]
    public System.Guid? CodeSetId { get; set; }
}
