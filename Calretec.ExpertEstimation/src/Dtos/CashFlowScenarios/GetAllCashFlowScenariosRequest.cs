/*
 * An empty request message for all cash flow scenarios; it carries no fields.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class GetAllCashFlowScenariosRequest : IRequest
    {
    }
}
