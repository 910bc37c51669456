/*
 * Payload-free request that implements IRequest and IRequestResponse; its attributes let it pass
 * through protobuf-net and DataContractSerializer with no members.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Claims;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetLinkedProjectsRequest : IRequest, IRequestResponse
    {
    }
}
