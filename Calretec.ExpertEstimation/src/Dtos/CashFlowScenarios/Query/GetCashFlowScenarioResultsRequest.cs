/*
 * An empty request message for cash flow scenario results; it carries no fields.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query
{
    [ProtoContract, DataContract]
    public class GetCashFlowScenarioResultsRequest : IRequest
    {
    }
}
