/*
 * A request with no members, so it serializes to an empty message.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups.Query
{
    [ProtoContract]
    [DataContract]
    public class GetSpreadGroupsRequest : IRequest, IRequestResponse
    {

    }
}
