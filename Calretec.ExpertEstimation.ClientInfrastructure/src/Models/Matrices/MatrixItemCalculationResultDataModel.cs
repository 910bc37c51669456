/*
 * Takes a snapshot of one matrix item for calculation results. It copies the item's id, name,
 * quantity and estimated rate, rebuilds resource usage from the item's resource and unit
 * quantities, keeps only the values of output-type attributes, and copies the cost estimate line
 * summaries into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixItemCalculationResultDataModel : IMatrixItemCalculationResult, IHaveCostEstimateLineSummaries
    {
        public MatrixItemCalculationResultDataModel(MatrixItemDataModel matrixItemDataModel,
            IEnumerable<MatrixAttributeDataModel> matrixAttributeDataModels)
        {
            Id = matrixItemDataModel.Id;
            MatrixItemName = matrixItemDataModel.MatrixItemName;
            Quantity = matrixItemDataModel.Quantity;
            // The item's EstimatedRate is carried over as CalculatedRate.
            CalculatedRate = matrixItemDataModel.EstimatedRate;
            ResourceUsage = new ResourceUsage(matrixItemDataModel.ResourceUsage.ResourceQuantities,
                matrixItemDataModel.ResourceUsage.UnitQuantities);
            // Example: with attributes A (Output) and B (Input) and item values A=5, B=2,
            // OutputAttributeValues becomes {A: 5}; an output attribute with no entry on the item
            // gets no key.
            var outputAttributeIds = matrixAttributeDataModels
                .Where(ma => ma.AttributeType == MatrixAttributeType.Output)
                .Select(ma => ma.Id).ToArray();
            OutputAttributeValues = matrixItemDataModel.ItemAttributes.Values
                .Where(ia => outputAttributeIds.Contains(ia.Id))
                .ToDictionaryWithCapacity(ia => ia.Id, ia => ia.Value);
            // The new List copies the summaries, so a later ReplaceCostEstimateLineSummaries on
            // the item does not change this result.
            CostEstimateLineSummaries = new List<CostEstimateLineSummaryModel>(matrixItemDataModel.CostEstimateLineSummaries);
        }

        public Guid Id { get; }
        public string MatrixItemName { get; }
        public decimal Quantity { get; set; }
        public decimal? CalculatedRate { get; set; }
        public ResourceUsage ResourceUsage { get; }
        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
        public IDictionary<Guid, decimal> OutputAttributeValues { get; set; }
        public IReadOnlyCollection<CostEstimateLineSummaryModel> CostEstimateLineSummaries { get; set; }
    }
}
