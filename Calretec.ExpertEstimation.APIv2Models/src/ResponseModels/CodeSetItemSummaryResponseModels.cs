/*
 * Turns a code set item summary report into a response tree. CodeSetItemSummaryResponseModel holds
 * the code set's own fields and its codes. Each code becomes a
 * CodeForCodeSetItemSummaryResponseModel, and each code's schedule and overhead items become
 * ScheduleItemForCodeSetItemSummaryResponseModel. ResourceUsagesForResponseModel carries resource,
 * resource type and unit quantities as dictionaries.
 */
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    using System.Collections.Generic;

    /// <summary>
    /// ProjectId and CodeSetId come from CodeSetResponseModelBase, which the dto constructor fills
    /// from projectId and dto.Id.
    /// </summary>
    public class CodeSetItemSummaryResponseModel : CodeSetResponseModelBase
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string[] ResourceTypes { get; set; }

        /// <summary>
        /// CodeSets passes CodeSetSummaryForReportDto items through as they are, without a
        /// response-model wrapper.
        /// </summary>
        public CodeSetSummaryForReportDto[] CodeSets { get; set; }

        public CodeForCodeSetItemSummaryResponseModel[] Codes { get; set; }

        public string Unit { get; set; }

        public decimal? Rate { get; set; }


        /// <summary>
        /// Leaves every property at its default, so the model can be built and then filled through
        /// its setters.
        /// </summary>
        public CodeSetItemSummaryResponseModel()
        {
        }

        public CodeSetItemSummaryResponseModel(
            Guid projectId,
            CodeSetItemSummaryReportDto dto) : base(projectId, dto.Id)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            Name = dto.Name;
            Description = dto.Description;
            ResourceTypes = dto.ResourceTypes.ToArrayOrNull();
            CodeSets = dto.CodeSets.ToArrayOrNull();
            // Each dto code is mapped through the CodeForCodeSetItemSummaryResponseModel
            // constructor, which in turn maps that code's schedule and overhead items.
            Codes = dto.Codes.ToArrayOrNull(x => new CodeForCodeSetItemSummaryResponseModel(x));
            Unit = dto.Unit;
            Rate = dto.Rate;
        }
    }

    public class CodeForCodeSetItemSummaryResponseModel
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string Description { get; set; }

        public decimal Quantity { get; set; }

        public decimal? Rate { get; set; }

        public decimal? Total { get; set; }

        /// <summary>
        /// Keyed by ResourceType. The values are nullable, so a type can be present with no total.
        /// </summary>
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; }

        public ScheduleItemForCodeSetItemSummaryResponseModel[] ScheduleItems { get; set; }

        /// <summary>
        /// Overhead items use the same model as ScheduleItems, and each item also carries its own
        /// IsOverhead flag.
        /// </summary>
        public ScheduleItemForCodeSetItemSummaryResponseModel[] OverheadItems { get; set; }

        public bool IsLevel { get; set; }

        public string Unit { get; set; }

        public CodeForCodeSetItemSummaryResponseModel()
        {
        }

        public CodeForCodeSetItemSummaryResponseModel(
            CodeForCodeSetItemSummaryReportDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            Name = dto.Name;
            Path = dto.Path;
            Description = dto.Description;
            Quantity = dto.Quantity;
            Rate = dto.Rate;
            Total = dto.Total;
            ResourceTypeTotals = dto.ResourceTypeTotals.ToDictionaryWithCapacityOrNull();
            ScheduleItems = dto.ScheduleItems.ToArrayOrNull(x => new ScheduleItemForCodeSetItemSummaryResponseModel(x));
            OverheadItems = dto.OverheadItems.ToArrayOrNull(x => new ScheduleItemForCodeSetItemSummaryResponseModel(x));
            IsLevel = dto.IsLevel;
            Unit = dto.Unit;
        }
    }

    public class ResourceUsagesForResponseModel
    {
        public Dictionary<Guid, decimal> ResourceQuantities { get; set; }

        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; }

        public Dictionary<string, decimal> UnitQuantities { get; set; }

        public ResourceUsagesForResponseModel()
        {
        }

        /// <summary>
        /// Unlike the other constructors here, this one has no null check, so dto must not be null:
        /// a null dto fails on the first member access with a NullReferenceException.
        /// </summary>
        public ResourceUsagesForResponseModel(ResourceUsagesForReportsDto dto)
        {
            ResourceQuantities = dto.ResourceQuantities.ToDictionaryWithCapacityOrNull();
            ResourceTypeTotals = dto.ResourceTypeTotals.ToDictionaryWithCapacityOrNull();
            UnitQuantities = dto.UnitQuantities.ToDictionaryWithCapacityOrNull();
        }
    }
}
