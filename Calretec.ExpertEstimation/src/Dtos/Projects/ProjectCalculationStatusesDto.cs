/*
 * Carries a single flag saying whether resources have been calculated.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectCalculationStatusesDto
  {
    [ProtoMember(1)]
    [DataMember]
    public bool ResourcesCalculated { get; set; }
  }

}
