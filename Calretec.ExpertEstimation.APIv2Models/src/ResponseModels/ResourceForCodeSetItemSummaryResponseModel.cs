/*
 * Gives the resource behind a schedule item in a code set item summary, with its name, per-type
 * totals, estimate mode and unit mapped from a report dto.
 */
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    using System.Collections.Generic;

    public class ResourceForCodeSetItemSummaryResponseModel
    {
        public string ResourceName { get; set; }

        /// <summary>
        /// The values are nullable, so a resource type may appear with no total.
        /// </summary>
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; }

        public CostEstimateCalculationMode EstimateMode { get; set; }

        public string Unit { get; set; }

        public ResourceForCodeSetItemSummaryResponseModel()
        {
        }

        public ResourceForCodeSetItemSummaryResponseModel(ResourceForCodeSetItemSummaryReportDto dto)
        {
            // dto is checked before any of its members is read, so a null dto gives an
            // ArgumentNullException naming dto.
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            ResourceName = dto.ResourceName;
            ResourceTypeTotals = dto.ResourceTypeTotals.ToDictionaryWithCapacityOrNull();
            EstimateMode = dto.EstimateMode;
            Unit = dto.Unit;
        }
    }
}
