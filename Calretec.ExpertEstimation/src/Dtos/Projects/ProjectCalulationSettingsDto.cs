/*
 * Holds four on/off project calculation options, and ProjectDetailsDto exposes an instance as
 * ProjectCalculationSettings under tag 12. Each option defaults to false.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectCalulationSettingsDto
  {
    [ProtoMember(1)]
    [DataMember]
    public bool IncludeProvisionalSumsInContractValueMargin { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public bool CalculateContractValueMarginsAsOne { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public bool CalculateResourceUnitsPerUnit { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public bool CalculateUnfinishedTotals { get; set; }
  }

}
