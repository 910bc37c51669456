/*
 * Request with no members. Its type alone carries the whole request.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query
{
    [ProtoContract]
    [DataContract]
    public class CarbonProfileRequest : IRequest
    {
    }
}
