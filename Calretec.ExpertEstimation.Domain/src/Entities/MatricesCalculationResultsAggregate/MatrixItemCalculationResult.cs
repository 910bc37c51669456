/*
 * Stores the calculated values for one matrix item: quantity, optional rate, the cost-estimate
 * result and output attribute values keyed by attribute id. JSON uses short property names, and
 * Protobuf goes through a surrogate. ResourceUsage is not stored but read from the cost-estimate
 * result each time it is accessed.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;

[ProtoContract(Surrogate = typeof(MatrixItemCalculationResultSurrogate))]
public class MatrixItemCalculationResult : Entity, IMatrixItemCalculationResult
{
    public MatrixItemCalculationResult()
    {
        OutputAttributeValues = new Dictionary<Guid, decimal>();
    }

    [JsonConstructor]
    public MatrixItemCalculationResult(Guid id,
        string matrixItemName,
        decimal quantity,
        decimal? calculatedRate,
        ICostEstimateCalculationResult costEstimateCalculationResult,
        IDictionary<Guid, decimal> outputAttributeValues)
    {
        Id = id;
        MatrixItemName = matrixItemName;
        Quantity = quantity;
        CalculatedRate = calculatedRate;
        CostEstimateCalculationResult = costEstimateCalculationResult;
        // A null dictionary becomes an empty one, so OutputAttributeValues is not null right after
        // construction.
        OutputAttributeValues = outputAttributeValues ?? new Dictionary<Guid, decimal>();
    }

    /// <summary>
    /// Leaves Quantity at zero, CalculatedRate null and CostEstimateCalculationResult null, so
    /// ResourceUsage starts out empty.
    /// </summary>
    public MatrixItemCalculationResult(Guid entityId, string matrixItemName)
    {
        Id = entityId;
        MatrixItemName = matrixItemName;
        OutputAttributeValues = new Dictionary<Guid, decimal>();
    }

    [JsonProperty("MIN")]
    public string MatrixItemName { get; private set; }

    [JsonProperty("Q")]
    public decimal Quantity { get; set; }

    [JsonProperty("CR")]
    public decimal? CalculatedRate { get; set; }

    [JsonIgnore]
    public ResourceUsage ResourceUsage => CostEstimateCalculationResult is null ? new ResourceUsage() : ((IAccumulateResourceUsage)CostEstimateCalculationResult).ResourceUsage;

    [JsonProperty("CECR")]
    public ICostEstimateCalculationResult CostEstimateCalculationResult { get; set; }

    [JsonProperty("OAV")]
    public IDictionary<Guid, decimal> OutputAttributeValues { get; set; }
}
