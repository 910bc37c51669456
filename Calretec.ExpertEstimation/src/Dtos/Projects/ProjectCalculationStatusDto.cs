/*
 * Reports a project's calculation status together with its scheduled calculation type, both as
 * enums for serialization.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectCalculationStatusDto
  {
    /// <summary>
    /// Both members default to their enum's zero value when they are not set or not sent.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public CalculationStatus CalculationStatus { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public ScheduledCalculationType ScheduledCalculationType { get; set; }
  }
}
