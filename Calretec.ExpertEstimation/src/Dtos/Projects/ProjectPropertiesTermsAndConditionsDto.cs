/*
 * Wraps a project's terms and conditions text as one serializable string under protobuf tag 1;
 * nothing assigns it by default, so it starts null.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectPropertiesTermsAndConditionsDto
  {
    public ProjectPropertiesTermsAndConditionsDto()
    {
    }

    public ProjectPropertiesTermsAndConditionsDto(string termsAndConditions)
    {
      TermsAndConditions = termsAndConditions;
    }

    [ProtoMember(1)]
    [DataMember]
    public string TermsAndConditions { get; set; }
  }
}
