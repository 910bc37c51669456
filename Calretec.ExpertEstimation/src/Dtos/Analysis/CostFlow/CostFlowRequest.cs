/*
 * Request for cost-flow results. It carries no fields, so every instance is the same request.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CostFlow
{
    [ProtoContract]
    [DataContract]
    public class CostFlowRequest : IRequest
    {
    }
}
