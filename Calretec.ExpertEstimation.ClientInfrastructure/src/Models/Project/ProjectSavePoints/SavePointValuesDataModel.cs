/*
 * Converts a save point's results DTO into a tree of client models. SavePointValuesDataModel keeps
 * three nullable totals and builds one cost, one margin and one metric model through factory
 * delegates it receives. The cost model in turn builds one resource-type model per DTO entry
 * through its own factory. Values are copied at construction and collections are materialised with
 * ToArray, so later changes to the DTO collections are not seen. A null total in the DTO stays
 * null here.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;

public class SavePointValuesDataModel
{
    /// <summary>
    /// Delegate taking only the DTO; the three child factories the constructor also needs must be
    /// supplied by whatever creates it.
    /// </summary>
    public delegate SavePointValuesDataModel Factory(SavePointValuesDto valuesDto);

    public SavePointValuesDataModel(
        SavePointMarginResultsModel.Factory marginFactory,
        SavePointEstimatedCostsResultsModel.Factory costsFactory,
        SavePointMetricResultsModel.Factory metricsFactory,
        SavePointValuesDto valuesDto
    )
    {
        ProjectTotal = valuesDto.ProjectTotal;
        PostmarginAdjustmentsTotal = valuesDto.PostmarginAdjustmentsTotal;
        ProvisionalSumTotal = valuesDto.ProvisionalSumTotal;
        // Each child factory is called once here with the child DTO as is. The child constructors
        // shown read members of that DTO, so it must not be null.
        CostResults = costsFactory(valuesDto.CostResults);
        MarginResults = marginFactory(valuesDto.MarginResults);
        MetricResults = metricsFactory(valuesDto.MetricResults);
    }

    public decimal? ProjectTotal { get; }
    public decimal? PostmarginAdjustmentsTotal { get; }
    public decimal? ProvisionalSumTotal { get; }
    public SavePointEstimatedCostsResultsModel CostResults { get; }
    public SavePointMarginResultsModel MarginResults { get; }
    public SavePointMetricResultsModel MetricResults { get; }
}

public class SavePointMetricResultsModel
{
    public delegate SavePointMetricResultsModel Factory(SavePointMetricResultsDto valuesDto);

    public SavePointMetricResultsModel(SavePointMetricResultsDto valuesDto)
    {
        // ToArray runs the projection immediately, creating one SavePointMetricResult per DTO
        // entry in the same order. An empty DTO list gives an empty array, and a null one makes
        // Select throw ArgumentNullException.
        Results = valuesDto.Results
            .Select(
                res =>
                    new SavePointMetricResult(res.MetricName, res.ResultType, res.Result)
            )
            .ToArray();
    }

    /// <summary>
    /// The setter lets the whole array be replaced after construction.
    /// </summary>
    public SavePointMetricResult[] Results { get; set; }
}

public class SavePointMetricResult
{
    /// <summary>
    /// Stores the metric's name, result type and value exactly as passed, with no validation or
    /// rounding.
    /// </summary>
    public SavePointMetricResult(string metricName, MetricResultType resultType, decimal result)
    {
        Name = metricName;
        ResultType = resultType;
        Result = result;
    }

    public string Name { get; set; }
    public MetricResultType ResultType { get; set; }
    public decimal Result { get; set; }
}

public class SavePointEstimatedCostsResultsModel
{
    public delegate SavePointEstimatedCostsResultsModel Factory(
        SavePointEstimatedCostResultsDto costResultsDto
    );

    /// <summary>
    /// Copies the five nullable cost totals and builds one resource-type model per DTO entry.
    /// </summary>
    public SavePointEstimatedCostsResultsModel(
        SavePointResourceTypeCostsResultsModel.Factory resourceTypeResultFactory,
        SavePointEstimatedCostResultsDto costResultsDto
    )
    {
        DirectTotal = costResultsDto.DirectTotal;
        OverheadTotal = costResultsDto.OverheadTotal;
        RiskAndOpportunitiesTotal = costResultsDto.RiskAndOpportunitiesTotal;
        PremarginAdjustmentsTotal = costResultsDto.PremarginAdjustmentsTotal;
        TotalCost = costResultsDto.TotalCost;
        // The lambda forwards each DTO to the factory, and ToArray makes those calls now, once per
        // entry, so enumerating the property later never calls the factory again. For three
        // resource-type DTOs, the factory runs three times during construction.
        ResourceTypeCostResults = costResultsDto.ResourceTypeCostResults
            .Select(r => resourceTypeResultFactory(r))
            .ToArray();
    }

    public decimal? DirectTotal { get; }
    public decimal? OverheadTotal { get; }
    public decimal? RiskAndOpportunitiesTotal { get; }
    public decimal? PremarginAdjustmentsTotal { get; }
    public decimal? TotalCost { get; }

    /// <summary>
    /// Typed as IEnumerable but holds the array built in the constructor unless it is replaced
    /// through the setter.
    /// </summary>
    public IEnumerable<SavePointResourceTypeCostsResultsModel> ResourceTypeCostResults { get; set; }
}

public class SavePointResourceTypeCostsResultsModel
{
    public delegate SavePointResourceTypeCostsResultsModel Factory(
        SavePointResourceTypeEstimatedCostResultsDto dto
    );

    /// <summary>
    /// Copies the resource type and its direct and overhead totals; nulls pass through unchanged.
    /// </summary>
    public SavePointResourceTypeCostsResultsModel(SavePointResourceTypeEstimatedCostResultsDto dto)
    {
        Type = dto.Type;
        DirectTotal = dto.DirectTotal;
        OverheadTotal = dto.OverheadTotal;
    }

    public ResourceType Type { get; }
    public decimal? DirectTotal { get; }
    public decimal? OverheadTotal { get; }
}

public class SavePointMarginResultsModel
{
    public delegate SavePointMarginResultsModel Factory(SavePointMarginResultsDto marginDto);

    /// <summary>
    /// Keeps both nullable margin totals from the DTO as read-only values.
    /// </summary>
    public SavePointMarginResultsModel(SavePointMarginResultsDto marginDto)
    {
        MarginTotal = marginDto.MarginTotal;
        MarginTotalFromResourcesWithSellRates = marginDto.MarginTotalFromResourcesWithSellRates;
    }

    public decimal? MarginTotal { get; }
    public decimal? MarginTotalFromResourcesWithSellRates { get; }
}
