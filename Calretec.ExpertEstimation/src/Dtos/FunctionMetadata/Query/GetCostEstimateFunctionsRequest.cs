/*
 * Asks for the functions that apply to a cost estimate. The result is narrowed by the calculation
 * Mode and by two flags, one for matrix-item estimates and one for overhead-cost-schedule-item
 * estimates.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCostEstimateFunctionsRequest : IRequest, IRequestResponse
    {
        [DataMember, ProtoMember(1)]
        public CostEstimateCalculationMode Mode { get; set; }

        /// <summary>
        /// Both flags default to false, so a request that leaves them unset selects neither special
        /// case.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public bool IsMatrixItemCostEstimate { get; set; }

        [DataMember, ProtoMember(3)]
        public bool IsOverheadCostScheduleItemCostEstimate { get; set; }
    }
}
