/*
 * Request for the escalation schedule item analysis. It has no fields, so every instance asks for
 * the same thing.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis
{
    [ProtoContract]
    [DataContract]
    public class GetEscalationScheduleItemAnalysisRequest : IRequest
    {
    }
}
