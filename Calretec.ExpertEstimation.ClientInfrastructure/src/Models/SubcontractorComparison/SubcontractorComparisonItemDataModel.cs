/*
 * Represents one comparison line that ties a cost schedule item to a resource, with its quantity
 * and optional estimated quantity. The models are built from service DTOs, and after construction
 * only ResourceId can be changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison
{
    public sealed class SubcontractorComparisonItemDataModel
    {
        public SubcontractorComparisonItemDataModel(Guid id, Guid costScheduleItemId,
            Guid resourceId, decimal quantity, decimal? estimatedQuantity)
        {
            Id = id;
            CostScheduleItemId = costScheduleItemId;
            ResourceId = resourceId;
            Quantity = quantity;
            EstimatedQuantity = estimatedQuantity;
        }

        public Guid Id { get; private set; }
        public Guid CostScheduleItemId { get; private set; }
        public Guid ResourceId { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal? EstimatedQuantity { get; private set; }

        public static SubcontractorComparisonItemDataModel From(SubcontractorComparisonItemDto dto)
        {
            return new
                SubcontractorComparisonItemDataModel(dto.Id, dto.CostScheduleItemId, dto.ResourceId, dto.Quantity, dto.EstimatedQuantity);
        }

        /// <summary>
        /// Converts each DTO through the single-item From and returns the results as a new array in
        /// input order; a null array throws from Select.
        /// </summary>
        public static IReadOnlyList<SubcontractorComparisonItemDataModel> From(SubcontractorComparisonItemDto[] dto)
        {
            return dto.Select(From).ToArray();
        }
        
        public void UpdateResourceId(Guid resourceId)
        {
            ResourceId = resourceId;
        }
    }
}
