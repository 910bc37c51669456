/*
 * Concrete cost-estimate results aggregate for overhead costs, adding only its protobuf surrogate
 * and constructors that pass straight through to the shared base.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates
{
    [ProtoContract(Surrogate = typeof(OverheadCostEstimateCalculationResultsAggregateSurrogate))]
    public class OverheadCostEstimateCalculationResultsAggregate: CostEstimateCalculationResultsAggregate
    {
        /// <summary>
        /// for serialization
        /// </summary>
        public OverheadCostEstimateCalculationResultsAggregate()
        {
        }
        
        /// <summary>
        /// Starts an empty aggregate for the given project.
        /// </summary>
        public OverheadCostEstimateCalculationResultsAggregate(
            Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Used when building from JSON: the stored type map and last-calculated time go to the
        /// base unchanged.
        /// </summary>
        [JsonConstructor]
        public OverheadCostEstimateCalculationResultsAggregate(
            Guid projectId,
            IDictionary<Guid, SerializableType> shardTypesById,
            DateTimeOffset? lastCalculated) : base(
            projectId,
            shardTypesById,
            lastCalculated
        )
        {
        }
        
    }
}
