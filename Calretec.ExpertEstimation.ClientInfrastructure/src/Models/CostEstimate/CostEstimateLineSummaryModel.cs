/*
 * Wraps a CostEstimateLineSummaryDto in a mutable model, copying its values and rebuilding the
 * per-line resource usage map as ResourceUsageDataModel objects. The constructor does not check
 * for null, so a null DTO throws NullReferenceException on its first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class CostEstimateLineSummaryModel
    {
        public CostEstimateLineSummaryModel(CostEstimateLineSummaryDto lineSummaryDto)
        {
            Id = lineSummaryDto.Id;
            ResourceId = lineSummaryDto.ResourceId;
            Quantity = lineSummaryDto.Quantity;
            Number = lineSummaryDto.Number;
            Production = lineSummaryDto.Production;
            ResourceQuantity = lineSummaryDto.ResourceQuantity;
            Formula = lineSummaryDto.Formula;
            Description = lineSummaryDto.Description;
            LineNumber = lineSummaryDto.LineNumber;
            MatrixItemIdentifier = lineSummaryDto.MatrixItemIdentifier;
            // A null or empty usage map becomes an empty dictionary, so the property starts
            // non-null. Otherwise each entry keeps its key and gets a new ResourceUsageDataModel
            // built from that entry's ResourceQuantities and UnitQuantities.
            ReferencedLineResourceUsage = lineSummaryDto.ReferencedLineResourceUsage.IsNullOrEmpty() 
                ? new Dictionary<Guid, ResourceUsageDataModel>() 
                : lineSummaryDto.ReferencedLineResourceUsage.ToDictionary(k => k.Key, v => new ResourceUsageDataModel(v.Value.ResourceQuantities, v.Value.UnitQuantities));
            IsExcluded = lineSummaryDto.IsExcluded;
        }

        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        public Guid? ResourceId { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Number { get; set; }

        public decimal? Production { get; set; }

        /// <summary>
        /// Read straight from the DTO; it is not derived from Quantity, Number or Production here.
        /// </summary>
        public decimal? ResourceQuantity { get; set; }

        public string Formula { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Keyed by the same Guid keys as the DTO's ReferencedLineResourceUsage; the setter can
        /// later replace the whole dictionary.
        /// </summary>
        public IDictionary<Guid, ResourceUsageDataModel> ReferencedLineResourceUsage { get; set; }

        public bool IsExcluded { get; set; }
    }
}
