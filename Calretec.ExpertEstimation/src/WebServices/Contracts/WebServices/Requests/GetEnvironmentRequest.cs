/*
 * An IRequest with no fields, which encodes as an empty protobuf message.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class GetEnvironmentRequest : IRequest
  {
  }
}
