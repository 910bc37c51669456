using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    /// <summary>
    /// Asks for the matrix item usage of every cost estimate line of the direct and overhead cost
    /// schedules.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetAllCostEstimateLineMatrixItemUsageRequest : IRequest
    {
    }
}
