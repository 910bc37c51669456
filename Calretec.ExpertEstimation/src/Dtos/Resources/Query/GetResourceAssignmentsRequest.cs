/*
 * Fieldless request whose type alone asks for the resource assignments.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceAssignmentsRequest : IRequest, IRequestResponse
    {
    }
}
