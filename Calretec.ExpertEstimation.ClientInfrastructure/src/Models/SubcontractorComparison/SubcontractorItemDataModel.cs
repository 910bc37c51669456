/*
 * Holds a subcontractor item's values for a subcontractor comparison: its rate source, quoted and
 * factored values, cost estimate figures, overrides and comments. Instances come from DTOs through
 * From, for one DTO or an array. UpdateDetails applies edited settings together with recalculated
 * factor values, while UpdateResult applies only calculated results. Between them they refresh
 * every stored property except Id, SubcontractorComparisonItemId, CostScheduleItemId and
 * SelfPerformingCalculatedRate.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;

public sealed class SubcontractorItemDataModel : IHaveRateSourceFields, IIdentifiable
{
    /// <summary>
    /// FactoredRate and EffectiveFactor are not parameters, so a new instance has them at null and
    /// 0 until UpdateDetails or UpdateResult runs.
    /// </summary>
    public SubcontractorItemDataModel(
        Guid id,
        Guid subcontractorComparisonItemId,
        Guid costScheduleItemId,
        Guid rateSourceSubcontractorId,
        string comments,
        decimal factor,
        BaseResourceState resourceState,
        decimal? overrideQuantity,
        decimal? overrideEstimatedQuantity,
        decimal? quotedRate,
        decimal? independentCostEstimatePercent,
        decimal? independentCostEstimateAllocatedTotal,
        decimal? costEstimateTotal,
        decimal? rate,
        decimal? total,
        decimal? quotedTotalFactored,
        bool useQuantityOnly)
    {
        Id = id;
        SubcontractorComparisonItemId = subcontractorComparisonItemId;
        CostScheduleItemId = costScheduleItemId;
        RateSourceSubcontractorId = rateSourceSubcontractorId;
        Comments = comments;
        Factor = factor;
        OverrideQuantity = overrideQuantity;
        OverrideEstimatedQuantity = overrideEstimatedQuantity;
        QuotedRate = quotedRate;
        IndependentCostEstimatePercent = independentCostEstimatePercent;
        IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
        CostEstimateTotal = costEstimateTotal;
        // Two parameters land on differently named properties: rate becomes SubcontractorRate, and
        // quotedTotalFactored becomes FactoredTotal.
        SubcontractorRate = rate;
        Total = total;
        ResourceState = resourceState;
        FactoredTotal = quotedTotalFactored;
        UseQuantityOnly = useQuantityOnly;
    }

    public Guid Id { get; private set; }
    public Guid SubcontractorComparisonItemId { get; private set; }
    public Guid CostScheduleItemId { get; private set; }
    public decimal? QuotedRate { get; private set; }
    public decimal? FactoredTotal { get; private set; }
    public decimal? FactoredRate { get; private set; }
    public BaseResourceState ResourceState { get; private set; }
    public decimal EffectiveFactor { get; private set; }
    public decimal? IndependentCostEstimatePercent { get; private set; }
    public decimal? CostEstimateTotal { get; private set; }
    public decimal? SubcontractorRate { get; private set; }
    public decimal? Total { get; private set; }
    public Guid RateSourceSubcontractorId { get; private set; }
    public decimal? IndependentCostEstimateAllocatedTotal { get; private set; }
    public string Comments { get; private set; }
    public decimal Factor { get; private set; }
    public decimal? OverrideEstimatedQuantity { get; private set; }
    public Guid RateItemId => SubcontractorComparisonItemId;
    public Guid RateSourceId => RateSourceSubcontractorId;
    /// <summary>
    /// The quoted rate wins whenever it is present, even at 0. For example, QuotedRate 12.50 gives
    /// 12.50; QuotedRate null with SelfPerformingCalculatedRate 11 gives 11; both null gives null.
    /// </summary>
    public decimal? Rate => QuotedRate ?? SelfPerformingCalculatedRate;
    /// <summary>
    /// This is the only property with a public setter, and no DTO path here writes it, so it keeps
    /// whatever the owner last assigned across updates.
    /// </summary>
    public decimal? SelfPerformingCalculatedRate { get; set; }
    public decimal? OverrideQuantity { get; private set; }
    /// <summary>
    /// The initializer runs before the constructor body, and the body always sets UseQuantityOnly,
    /// so the false default never survives construction.
    /// </summary>
    public bool UseQuantityOnly { get; private set; } = false;

    /// <summary>
    /// Maps the DTO field by field. The DTO's EstimatedQuantity feeds OverrideEstimatedQuantity,
    /// and its EffectiveFactor and FactoredRate are not taken here.
    /// </summary>
    public static SubcontractorItemDataModel From(SubcontractorItemDto dto)
    {
        return new SubcontractorItemDataModel(
            id: dto.Id,
            subcontractorComparisonItemId: dto.SubcontractorComparisonItemId,
            costScheduleItemId: dto.CostScheduleItemId,
            rateSourceSubcontractorId: dto.RateSourceSubcontractorId,
            comments: dto.Comments,
            factor: dto.Factor,
            resourceState: dto.ResourceState,
            overrideQuantity: dto.OverrideQuantity,
            overrideEstimatedQuantity: dto.EstimatedQuantity,
            quotedRate: dto.QuotedRate,
            independentCostEstimatePercent: dto.IndependentCostEstimatePercent,
            independentCostEstimateAllocatedTotal: dto.IndependentCostEstimateAllocatedTotal,
            costEstimateTotal: dto.CostEstimateTotal,
            rate: dto.SubcontractorRate,
            total: dto.Total,
            quotedTotalFactored: dto.QuotedTotalFactored,
            useQuantityOnly: dto.UseQuantityOnly);
    }
    
    /// <summary>
    /// Converts each DTO in order and materialises the result into an array, so enumerating the
    /// returned collection does not run From again.
    /// </summary>
    public static IReadOnlyCollection<SubcontractorItemDataModel> From(SubcontractorItemDto[] dto)
    {
        return dto.Select(From).ToArray();
    }

    /// <summary>
    /// Applies an item DTO to an existing instance. The three identity ids stay fixed, while
    /// CostEstimateTotal, SubcontractorRate, Total and IndependentCostEstimateAllocatedTotal are
    /// left for UpdateResult. No Id check is made, so the caller must pass the DTO for this item.
    /// </summary>
    public void UpdateDetails(SubcontractorItemDto dto)
    {
        IndependentCostEstimatePercent = dto.IndependentCostEstimatePercent;
        RateSourceSubcontractorId = dto.RateSourceSubcontractorId;
            
        QuotedRate = dto.QuotedRate;
        EffectiveFactor = dto.EffectiveFactor;

        FactoredRate = dto.FactoredRate;
        FactoredTotal = dto.QuotedTotalFactored;
        ResourceState = dto.ResourceState;
        Comments = dto.Comments;
        Factor = dto.Factor;
        OverrideEstimatedQuantity = dto.EstimatedQuantity;
        OverrideQuantity = dto.OverrideQuantity;
        UseQuantityOnly = dto.UseQuantityOnly;
    }

    /// <summary>
    /// Applies only calculated output. Settings such as QuotedRate, Factor, the overrides,
    /// ResourceState and Comments keep their current values.
    /// </summary>
    public void UpdateResult(SubcontractorItemCalculatedDto dto)
    {
        EffectiveFactor = dto.EffectiveFactor;

        FactoredRate = dto.FactoredRate;
        FactoredTotal = dto.QuotedTotalFactored;
        IndependentCostEstimateAllocatedTotal = dto.IndependentCostEstimateAllocatedTotal;
        CostEstimateTotal = dto.CostEstimateTotal;
        SubcontractorRate = dto.Rate;
        Total = dto.Total;
    }
}
