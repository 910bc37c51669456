/*
 * Asks for the active cash flow scenario of the project given by ProjectId.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class GetActiveCashFlowScenarioRequest : IRequest
    {
        [ProtoMember(1), DataMember]
        public Guid ProjectId { get; set; }
    }
}
