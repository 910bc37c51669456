/*
 * Payload-free request that only marks itself as IRequest and IRequestResponse and is tagged for
 * both serializers.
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
    public class GetProjectTotalRequest : IRequest, IRequestResponse
    {
    }
}
