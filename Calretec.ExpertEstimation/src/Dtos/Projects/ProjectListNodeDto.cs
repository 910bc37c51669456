/*
 * Represents a node in a tree of projects and folders, holding its child nodes, an optional parent
 * Guid, a label, and security and selection flags.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectListNodeDto
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }
    [ProtoMember(2)]
    [DataMember]
    public string Label { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public List<ProjectListNodeDto> Children { get; set; } = new();
    [ProtoMember(4)]
    [DataMember]
    public bool IsContainerNode { get; set; }
    [ProtoMember(5)]
    [DataMember]
    public bool IsInherited { get; set; }
    [ProtoMember(6)]
    [DataMember]
    public bool PrivilegesAssigned { get; set; }
    [ProtoMember(7)]
    [DataMember]
    public Guid? ParentId { get; set; }
    /// <summary>
    /// This value is computed from IsContainerNode: true gives "Folder" and false gives "Project".
    /// It is written on serialization but has no setter.
    /// </summary>
    [ProtoMember(8)]
    [DataMember]
    public string Type => IsContainerNode ? "Folder" : "Project";
    [ProtoMember(9)]
    [DataMember]
    public bool Selected { get; set; }

    /// <summary>
    /// A node whose Id is Guid.Empty counts as the root.
    /// </summary>
    [ProtoMember(10)]
    [DataMember]
    public bool IsRoot => Id == Guid.Empty;
  }
}
