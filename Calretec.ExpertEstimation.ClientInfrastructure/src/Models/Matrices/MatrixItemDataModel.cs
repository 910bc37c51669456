/*
 * Client-side state of one matrix item. It holds the item's grid position, quantity, estimated and
 * sell rates, project-use values, cost estimate template link, attribute values keyed by attribute
 * id, and cost estimate line summaries. MatrixDataModel adds and removes ItemAttributes entries
 * when the matrix's attributes change. The summaries can only be swapped as a whole through
 * ReplaceCostEstimateLineSummaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixItemDataModel : IMatrixItem
    {
        private readonly List<CostEstimateLineSummaryModel> _costEstimateLineSummaries =
            new List<CostEstimateLineSummaryModel>();

        public MatrixItemDataModel(MatrixItemDto matrixItemDto)
        {
            Id = matrixItemDto.Id;
            MatrixId = matrixItemDto.MatrixId;
            MatrixItemName = matrixItemDto.MatrixItemName;
            // Location, UseInProject, Attributes and CostEstimateLineSummaries on the DTO are
            // dereferenced without checks, so each must be present.
            Vertical = matrixItemDto.Location.Vertical;
            Horizontal = matrixItemDto.Location.Horizontal;
            Quantity = matrixItemDto.Quantity;
            // The DTO's CalculatedRate is stored as EstimatedRate, and the result model reads it
            // back as CalculatedRate.
            EstimatedRate = matrixItemDto.CalculatedRate;
            IsUsed = matrixItemDto.IsUsed;
            UseInProject = matrixItemDto.UseInProject.UseInProject;
            ValueInProject = matrixItemDto.UseInProject.ValueInProject;
            SellRate = matrixItemDto.SellRate;
            MatrixCostEstimateTemplateId = matrixItemDto.MatrixCostEstimateTemplateId;
            // Resource usage is not taken from the DTO; it starts as an empty model.
            ResourceUsage = new ResourceUsageDataModel();
            ItemAttributes = matrixItemDto.Attributes.ToDictionaryWithCapacity(i => i.Id,
                i => new MatrixItemAttributeDataModel(i));
            _costEstimateLineSummaries.ReplaceWith(matrixItemDto.CostEstimateLineSummaries.Select(s =>
                new CostEstimateLineSummaryModel(s)));
        }

        public Guid Id { get; }
        public Guid MatrixId { get; }
        public string MatrixItemName { get; set; }
        public int Vertical { get; set; }
        public int Horizontal { get; set; }
        public decimal Quantity { get; set; }
        public decimal? EstimatedRate { get; set; }
        public decimal? SellRate { get; set; }
        public Guid MatrixCostEstimateTemplateId { get; set; }

        public bool IsUsed { get; set; }
        public decimal? UseInProject { get; set; }
        public decimal? ValueInProject { get; set; }
        public ResourceUsageDataModel ResourceUsage { get; set; }
        /// <summary>
        /// Exposes the live list, so a reference taken before a replace sees the new summaries
        /// afterwards.
        /// </summary>
        public IEnumerable<CostEstimateLineSummaryModel> CostEstimateLineSummaries => _costEstimateLineSummaries;

        public void ReplaceCostEstimateLineSummaries(IEnumerable<CostEstimateLineSummaryModel> newSummaries)
        {
            _costEstimateLineSummaries.ReplaceWith(newSummaries);
        }

        /// <summary>
        ///     Dictionary of attribute values, keyed by MatrixAttribute Id
        /// </summary>
        public Dictionary<Guid, MatrixItemAttributeDataModel> ItemAttributes { get; }
    }
}
