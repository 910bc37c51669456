/*
 * Parameterless query message, serializable through both DataContract and protobuf, sent as an
 * IRequest.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [DataContract]
    [ProtoContract]
    public class GetScheduledCalculationTypesRequest : IRequest
    {
    }
}
