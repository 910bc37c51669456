/*
 * Asks for a cash flow scenario's activities as an Excel export, identified only by ScenarioId.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class ExportCashFlowActivitiesToExcelRequest : IRequest
    {
        [ProtoMember(1), DataMember]
        public Guid ScenarioId { get; set; }
    }
}
