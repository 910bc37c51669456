/*
 * Request with no members; the attributes and the IRequest and IRequestResponse interfaces are all
 * it carries, so it serializes to an empty message.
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
    public class GetProjectNamesByIdRequest : IRequest, IRequestResponse
    {
    }
}
