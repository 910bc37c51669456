/*
 * Carries a node's inherited and privileges-assigned flags, with protobuf-net attributes only.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  public class ProjectListNodeSecurityStateDto
  {
    [ProtoMember(1)]
    public bool IsInherted { get; set; }

    [ProtoMember(2)]
    public bool PrivilegesAssigned { get; set; }

  }
}
