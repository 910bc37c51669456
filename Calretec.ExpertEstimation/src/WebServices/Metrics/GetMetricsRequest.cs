/*
 * An empty request. It serializes to an empty payload, so its type alone identifies the call.
 */
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract]
    [ProtoContract]
    public class GetMetricsRequest : IRequest, IRequestResponse
    {
    }
}
