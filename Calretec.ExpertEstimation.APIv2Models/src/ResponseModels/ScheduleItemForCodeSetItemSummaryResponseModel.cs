/*
 * Maps the schedule items of a code set item summary report. ScheduleItemResponseBase holds the
 * shared numbers, the per-type totals and the item's mapped resource.
 * ScheduleItemForCodeSetItemSummaryResponseModel passes its dto's fields to that base and adds
 * item-specific fields and flags. Code models use it for both their schedule items and their
 * overhead items.
 */
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public abstract class ScheduleItemResponseBase
    {
        public int LineNumber { get; set; }

        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Rate { get; set; }

        public decimal? Total { get; set; }

        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; }

        public ResourceForCodeSetItemSummaryResponseModel Resource { get; set; }

        protected ScheduleItemResponseBase()
        {
        }

        /// <summary>
        /// Takes the totals as an IDictionary, so callers may pass any dictionary implementation.
        /// ToDictionaryWithCapacityOrNull turns it into the Dictionary that the property holds.
        /// </summary>
        protected ScheduleItemResponseBase(
            int lineNumber,
            string description,
            decimal? quantity,
            decimal? rate,
            decimal? total,
            IDictionary<ResourceType, decimal?> resourceTypeTotals,
            ResourceForCodeSetItemSummaryReportDto resourceDto)
        {
            LineNumber = lineNumber;
            Description = description;
            Quantity = quantity;
            Rate = rate;
            Total = total;
            ResourceTypeTotals = resourceTypeTotals.ToDictionaryWithCapacityOrNull();
            // The resource dto goes through MapOrNull into a
            // ResourceForCodeSetItemSummaryResponseModel, whose constructor throws
            // ArgumentNullException on a null dto.
            Resource = resourceDto.MapOrNull(x => new ResourceForCodeSetItemSummaryResponseModel(x));
        }
    }

    public class ScheduleItemForCodeSetItemSummaryResponseModel : ScheduleItemResponseBase
    {

        public string ItemNumber { get; set; }

        public string Unit { get; set; }

        public CostEstimateCalculationMode EstimateMode { get; set; }

        public EstimateRepresents CostEstimateTotalRepresents { get; set; }

        /// <summary>
        /// Each item carries its own overhead and excluded flags, as read from the dto.
        /// </summary>
        public bool IsOverhead { get; set; }

        public bool IsExcluded { get; set; }

        public ScheduleItemForCodeSetItemSummaryResponseModel()
        {
        }

        public ScheduleItemForCodeSetItemSummaryResponseModel(ScheduleItemForCodeSetItemSummaryReportDto dto) : base(
            dto.LineNumber,
            dto.Description,
            dto.Quantity,
            dto.Rate,
            dto.Total,
            dto.ResourceTypeTotals,
            dto.Resource)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            ItemNumber = dto.ItemNumber;
            Unit = dto.Unit;
            EstimateMode = dto.EstimateMode;
            CostEstimateTotalRepresents = dto.CostEstimateTotalRepresents;
            IsOverhead = dto.IsOverhead;
            IsExcluded = dto.IsExcluded;
        }
    }
}
