/*
 * Request with no fields; protobuf-net and DataContract write it as an empty message.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Query
{
    [ProtoContract]
    [DataContract]
    public class GetAllCodeSetsRequest : IRequest, IRequestResponse
    {
    }
}
