/*
 * Carries one matrix item's calculation result through protobuf serialization and converts it to
 * and from the domain MatrixItemCalculationResult. Alongside name, quantity and an optional
 * calculated rate, it holds a nested cost estimate calculation result and output attribute values
 * keyed by Guid. The nested result goes through the concrete domain CostEstimateCalculationResult
 * in both directions, and null maps to null at this level.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixItemCalculationResultSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }
        [ProtoMember(2)] public string MatrixItemName { get; }
        [ProtoMember(3)] public decimal Quantity { get; }
        /// <summary>
        /// Nullable, so a result without a rate stays null after a round trip rather than becoming
        /// zero.
        /// </summary>
        [ProtoMember(4)] public decimal? CalculatedRate { get; }
        [ProtoMember(5)] public CostEstimateCalculationResultSurrogate CostEstimateCalculationResult { get; }
        [ProtoMember(6)] public Dictionary<Guid, decimal> OutputAttributeValues { get; }

        public MatrixItemCalculationResultSurrogate()
        {
            // Created up front because the serializer fills this get-only dictionary in place, so
            // a result with no output values comes back with an empty map, not null.
            OutputAttributeValues = new Dictionary<Guid, decimal>();
        }

        public MatrixItemCalculationResultSurrogate(Guid id, string matrixItemName, decimal quantity,
            decimal? calculatedRate,
            CostEstimateCalculationResultSurrogate costEstimateCalculationResult,
            Dictionary<Guid, decimal> outputAttributeValues)
        {
            Id = id;
            MatrixItemName = matrixItemName;
            Quantity = quantity;
            CalculatedRate = calculatedRate;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            OutputAttributeValues = outputAttributeValues;
        }

        /// <summary>
        /// The namespace is spelled out because here the simple name CostEstimateCalculationResult
        /// means this class's property. The map cast needs the domain values to be a
        /// Dictionary&lt;Guid, decimal&gt; at runtime, matching the surrogate member's concrete
        /// type, or it throws InvalidCastException.
        /// </summary>
        public static implicit operator MatrixItemCalculationResultSurrogate(MatrixItemCalculationResult value) =>
            value == null
                ? null
                : new MatrixItemCalculationResultSurrogate(value.Id, value.MatrixItemName, value.Quantity,
                    value.CalculatedRate,
                    (CostEstimateCalculationResultSurrogate)(Entities.CostEstimateAggregate.CostEstimateCalculationResult)value.CostEstimateCalculationResult,
                    (Dictionary<Guid, decimal>)value.OutputAttributeValues);

        /// <summary>
        /// The nested surrogate becomes the concrete CostEstimateCalculationResult before being
        /// widened to ICostEstimateCalculationResult, and the surrogate's own dictionary is handed
        /// to the constructor.
        /// </summary>
        public static implicit operator MatrixItemCalculationResult(MatrixItemCalculationResultSurrogate value) =>
            value == null
                ? null
                : new MatrixItemCalculationResult(
                    value.Id,
                    value.MatrixItemName,
                    value.Quantity,
                    value.CalculatedRate,
                    (ICostEstimateCalculationResult)(Entities.CostEstimateAggregate.CostEstimateCalculationResult)value.CostEstimateCalculationResult,
                    value.OutputAttributeValues);
    }
}
