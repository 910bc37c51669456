/*
 * Carries one cost estimate template of a matrix, with its name, quantity and nested cost
 * estimate, through protobuf serialization. It converts to and from the domain
 * MatrixCostEstimateTemplate, and the nested estimate is cast through the concrete CostEstimate
 * class in both directions.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixCostEstimateTemplateSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }
        [ProtoMember(2)] public Guid MatrixId { get; }
        [ProtoMember(3)] public string Name { get; }
        [ProtoMember(4)] public decimal Quantity { get; }
        [ProtoMember(5)] public CostEstimateSurrogate CostEstimate { get; }

        public MatrixCostEstimateTemplateSurrogate()
        {
        }

        public MatrixCostEstimateTemplateSurrogate(Guid id, Guid matrixId, string name, decimal quantity,
            CostEstimateSurrogate costEstimate)
        {
            Id = id;
            MatrixId = matrixId;
            Name = name;
            Quantity = quantity;
            CostEstimate = costEstimate;
        }

        /// <summary>
        /// The namespace is spelled out because inside this class the simple name CostEstimate
        /// binds to the property, not the type; the cast to the concrete class selects its
        /// conversion to CostEstimateSurrogate.
        /// </summary>
        public static implicit operator MatrixCostEstimateTemplateSurrogate(MatrixCostEstimateTemplate value) =>
            value == null
                ? null
                : new MatrixCostEstimateTemplateSurrogate(value.Id, value.MatrixId, value.Name,
                    value.Quantity,
                    (CostEstimateSurrogate)(Entities.CostEstimateAggregate.CostEstimate)value.CostEstimate);

        /// <summary>
        /// The nested surrogate becomes the concrete CostEstimate before being widened to
        /// IUpdatableCostEstimate, and Id is set by initializer since the domain constructor takes
        /// none.
        /// </summary>
        public static implicit operator MatrixCostEstimateTemplate(MatrixCostEstimateTemplateSurrogate value) =>
            value == null
                ? null
                : new MatrixCostEstimateTemplate(value.MatrixId, value.Name, value.Quantity,
                    (IUpdatableCostEstimate)(Entities.CostEstimateAggregate.CostEstimate)value.CostEstimate)
                    {Id = value.Id};
    }
}
