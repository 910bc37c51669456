using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  /// <summary>
  /// The escalation settings of a project: whether escalation is on and, per resource type, the
  /// dated percent changes in order.
  /// </summary>
  [ProtoContract]
  [DataContract]
  public class ProjectPropertiesEscalationDto
  {
    [ProtoMember(1)]
    [DataMember]
    public bool IsEscalationEnabled { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public Dictionary<ResourceType, ResourceTypeEscalationOptionsDto[]> ResourceTypeEscalationOptions { get; set; } = new Dictionary<ResourceType, ResourceTypeEscalationOptionsDto[]>();
  }

  /// <summary>
  /// One escalation step of a resource type: from Date on, prices change by PercentChange.
  /// </summary>
  [ProtoContract]
  [DataContract]
  public class ResourceTypeEscalationOptionsDto
  {
    [ProtoMember(1)]
    [DataMember]
    public DateTime Date { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public decimal PercentChange { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public string Comment { get; set; }
  }
}
