/*
 * Holds counts of error, warning and information messages for a project; nothing here limits the
 * counts to non-negative values.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectMessageCountDto
  {
    [ProtoMember(1)]
    [DataMember]
    public int ErrorCount { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public int WarningCount { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public int InformationCount { get; set; }
  }

}
