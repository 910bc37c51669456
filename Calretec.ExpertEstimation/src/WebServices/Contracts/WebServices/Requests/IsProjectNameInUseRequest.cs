/*
 * Carries a project name string under tag 1; it has no initializer and stays null if unset.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class IsProjectNameInUseRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public string ProjectName { get; set; }
  }
}
