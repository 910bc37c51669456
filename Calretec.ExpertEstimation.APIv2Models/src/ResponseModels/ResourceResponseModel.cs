/*
 * Describes project resources for the API. The abstract ResourceResponseModel holds what every
 * resource has: identity, naming, unit, type and state as text, use and value in the project, a
 * calculated rate and user-defined column values. BaseResourceResponseModel adds supplier,
 * currency and rate figures. GroupResourceResponseModel adds a base quantity and its own usage
 * breakdown.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public abstract class ResourceResponseModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string? Code { get; set; }
        public string? Description { get; set; }
        public string? Folder { get; set; }
        public string Unit { get; set; }
        public string ResourceType { get; set; }
        public string? State { get; set; }
        public string? AutomaticFormula { get; set; }
        /// <summary>
        /// Both values are non-nullable and read 0 when unset, unlike the nullable rate figures.
        /// </summary>
        public decimal UseInProject { get; set; }
        public decimal ValueInProject { get; set; }
        public string? ProjectSource { get; set; }
        /// <summary>
        /// Figures in these resource models are returned exactly as stored, without the Trunc that
        /// other response models apply on read.
        /// </summary>
        public decimal? CalculatedRate { get; set; }
        public DateTime? RateLastChanged { get; set; }
        public UserDefinedColumnResponseModel[] UserDefinedColumnValues { get; set; }
    }


    public class BaseResourceResponseModel : ResourceResponseModel
    {

        public string? Supplier { get; set; }
        public string? CurrencyCode { get; set; }
        public decimal? BaseRate { get; set; }
        public decimal? SellRate { get; set; }
        public decimal? RateAdjustment { get; set; }
        public decimal? TaxImpost { get; set; }
        public decimal? AppliedFactor { get; set; }
        public decimal? UnitsPerDay { get; set; }
        public decimal? ResourceCalculationResult { get; set; }
    }

    public class GroupResourceResponseModel : ResourceResponseModel
    {
        public decimal? BaseQuantity { get; set; }
        /// <summary>
        /// This reference itself reads null until set, although ResourceUsageResponseModel's own
        /// arrays fall back to empty.
        /// </summary>
        public ResourceUsageResponseModel ResourceUsage { get; set; }
    }
}
