/*
 * Describes one cost line of an estimate as the API returns it: numbering, description, quantity,
 * estimated rate and total, a linked resource, a usage breakdown and user-defined columns. Direct
 * and overhead lines share every member through the abstract base. The two subclasses add nothing,
 * so callers tell the two kinds apart only by type.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public abstract class CostItemResponseModelBase
    {
        public Guid Id { get; set; }
        public int LineNumber { get; set; }
        public string? ItemNumber { get; set; }
        public string? Description { get; set; }
        public string? Unit { get; set; }
        public string? Formula { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? EstimatedQuantity { get; set; }
        public Guid? ResourceId { get; set; }
        public string? ResourceName { get; set; }
        public decimal? EstimatedRate { get; set; }
        public decimal? EstimatedTotal { get; set; }
        /// <summary>
        /// These two properties have no empty-array fallback, so each reads null until assigned.
        /// </summary>
        public ResourceUsageResponseModel ResourceUsage { get; set; }
        public UserDefinedColumnResponseModel[] UserDefinedColumns { get; set; }
        public bool IsTopLevelItem { get; set; }
        public bool IsEffectivelyExcluded { get; set; }
    }

    public class DirectCostItemResponseModel : CostItemResponseModelBase
    {
    }

    public class OverheadCostItemResponseModel : CostItemResponseModelBase
    {
    }
}
