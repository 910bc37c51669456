/*
 * Turns a quotation comparison report DTO into the report model, with one comparison model for
 * each comparison that has quoters. The report's sort option picks one of two groupings. By
 * quoter, each quoter becomes a group whose lines are its quoted resources. By resource, each
 * distinct resource name becomes a group whose lines are the quoters that priced it. Either way, a
 * group's totals are the sums of its lines' totals, and the report header is built by the injected
 * report information factory.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class QuotationComparisonQuoteDetailsReportModelFactory : IQuotationComparisonQuoteDetailsReportModelFactory
{
    private readonly IReportInformationModelFactory _reportInformationModelFactory;

    public QuotationComparisonQuoteDetailsReportModelFactory(
        IReportInformationModelFactory reportInformationModelFactory)
    {
        _reportInformationModelFactory = reportInformationModelFactory;
    }

    /// <summary>
    /// SortResultsBy only selects the grouping: nothing is reordered here, so comparisons, quoters
    /// and resources keep their input order. The header is built from the DTO's project flags and
    /// tender number plus the report options, using the default title format.
    /// </summary>
    public QuotationComparisonsQuoteDetailsReportModel BuildModel(
        QuotationComparisonsQuoteDetailsReportDto reportDto,
        QuotationComparisonQuoteDetailsReportOptionsViewModel optionsViewModel)
    {
        return new QuotationComparisonsQuoteDetailsReportModel
        {
            QuotationComparisons =
                CreateComparisonModels(reportDto.Comparisons,
                    sortByResource: optionsViewModel.ReportOptionsModel.SortResultsBy is
                        QuotationComparisonQuoteDetailsSortBy.ResourceName),
            ReportInformation = _reportInformationModelFactory
                .BuildModel(reportDto.HasProjectWarnings, reportDto.HasProjectErrors, reportDto.ProjectTenderNumber,
                    optionsViewModel.ReportOptionsModel)
        };
    }

    /// <summary>
    /// Produces one model per comparison in input order. Each model carries the same sortByResource
    /// flag, so the layout can tell which grouping its quotes hold. The result is materialized as
    /// an array.
    /// </summary>
    private IEnumerable<QuotationComparisonReportModel> CreateComparisonModels(
        IEnumerable<QuotationComparisonQuoteDetailsReportDto> comparisonDtos,
        bool sortByResource)
    {
        var comparisonModels = new List<QuotationComparisonReportModel>();

        foreach (var comparisonDto in comparisonDtos)
        {
            // Comparisons for which Quoters.None() holds are left out entirely rather than shown
            // as empty sections.
            if (comparisonDto.Quoters.None()) continue;

            var reportModel = new QuotationComparisonReportModel
            {
                ComparisonName = comparisonDto.Name,
                Description = comparisonDto.Description,
                SortByResource = sortByResource,
                Quotes = sortByResource
                    ? CreateQuoterModelsByResource(comparisonDto.Quoters)
                    : CreateQuoterModels(comparisonDto.Quoters)
            };

            comparisonModels.Add(reportModel);
        }

        return comparisonModels.ToArray();
    }

    /// <summary>
    /// Builds one group per distinct resource name, in the order each name first appears across the
    /// quoters. Names are matched by calvetro, case-sensitive string equality.
    /// </summary>
    private IEnumerable<QuotationComparisonQuoteDetailsReportModel> CreateQuoterModelsByResource(
        IEnumerable<QuotationComparisonQuoterDetailsReportDto> quoters)
    {
        // Collects names across all quoters, in quoter order and then resource order, and Distinct
        // keeps each name's first occurrence. Example: quoter A prices Steel and Concrete, and
        // quoter B prices Concrete and Sand, giving the groups Steel, Concrete, Sand. The quoters
        // sequence is enumerated here and again for each name, so it must yield the same items
        // every time.
        var resourceNames = quoters
            .SelectMany(q => q.QuotedResources.Select(r => r.Name)).Distinct().ToArray();

        var quoterModels = new List<QuotationComparisonQuoteDetailsReportModel>();

        foreach (var resourceName in resourceNames)
        {
            // This deferred query is re-evaluated by Any, by First and by the line builder. For
            // Concrete in the example above it yields A then B, giving two lines whose totals are
            // summed into the group.
            var resourceQuoters = quoters.Where(q => q.QuotedResources.Any(r => r.Name == resourceName));
            var quotedResourceModels = CreateQuoterLinesForResource(resourceQuoters, resourceName);

            // Rank and LinesRepresentResources stay at their defaults here, because each line
            // stands for a quoter rather than a resource. The description comes from the first
            // quoter holding the name, and the empty string covers a filter that matches nothing.
            var quoterModel = new QuotationComparisonQuoteDetailsReportModel
            {
                Name = resourceName,
                Description = resourceQuoters.Any()
                    ? resourceQuoters.First()
                        .QuotedResources.First(r => r.Name == resourceName).Description
                    : string.Empty,
                QuotedLines = quotedResourceModels,
                CalculatedTotal = quotedResourceModels.Sum(m => m.CalculatedTotal),
                IndependentCostEstimateValue = quotedResourceModels.Sum(m => m.IndependentCostEstimateValue),
                TotalIncludingIndependentCostEstimate =
                    quotedResourceModels.Sum(m => m.TotalIncludingIndependentCostEstimate)
            };

            quoterModels.Add(quoterModel);
        }

        return quoterModels.ToArray();
    }

    /// <summary>
    /// Builds one line per quoter. The line takes its name and description from the quoter, while
    /// every priced field comes from that quoter's entry for the resource. If a quoter lists the
    /// same name more than once, only the first entry is used.
    /// </summary>
    private IEnumerable<QuotationComparisonQuoteDetailsReportLineModel> CreateQuoterLinesForResource(
        IEnumerable<QuotationComparisonQuoterDetailsReportDto> resourceQuoters, string resourceName)
    {
        var quotedResourceModels = new List<QuotationComparisonQuoteDetailsReportLineModel>();

        foreach (var resourceQuoter in resourceQuoters)
        {
            var quotedResource =
                resourceQuoter.QuotedResources.FirstOrDefault(r => r.Name == resourceName);

            // Quoters without the resource contribute no line, so passing an unfiltered sequence
            // gives the same lines as passing a filtered one.
            if (quotedResource is null)
            {
                continue;
            }

            var quotedResourceModel = new QuotationComparisonQuoteDetailsReportLineModel
            {
                Name = resourceQuoter.Name,
                Description = resourceQuoter.Description,
                CalculatedRate = quotedResource.CalculatedRate,
                FactoredQuantity = quotedResource.FactoredQuantity,
                Unit = quotedResource.Unit,
                CalculatedTotal = quotedResource.CalculatedTotal,
                IndependentCostEstimateValue = quotedResource.IndependentCostEstimateValue,
                Rate = quotedResource.Rate,
                CalculatedRateIncludingIndependentCostEstimate =
                    quotedResource.CalculatedRateIncludingIndependentCostEstimate,
                Currency = quotedResource.Currency,
                PercentageOfIndependentCostEstimate = quotedResource.PercentageOfIndependentCostEstimate,
                RateSource = quotedResource.RateSource,
                TotalIncludingIndependentCostEstimate = quotedResource.TotalIncludingIndependentCostEstimate
            };

            quotedResourceModels.Add(quotedResourceModel);
        }

        return quotedResourceModels;
    }

    /// <summary>
    /// Keeps each quoter's rank and marks its lines as resources. Group totals are sums over that
    /// quoter's lines, so a quoter with no quoted resources totals zero.
    /// </summary>
    private IEnumerable<QuotationComparisonQuoteDetailsReportModel> CreateQuoterModels(
        IEnumerable<QuotationComparisonQuoterDetailsReportDto> quoterDtos)
    {
        var quoterModels = new List<QuotationComparisonQuoteDetailsReportModel>();

        foreach (var quoterDto in quoterDtos)
        {
            var quotedResourceModels = CreateQuotedResourceModels(quoterDto.QuotedResources);

            var quoterModel = new QuotationComparisonQuoteDetailsReportModel
            {
                Name = quoterDto.Name,
                Description = quoterDto.Description,
                Rank = quoterDto.Rank,
                LinesRepresentResources = true,
                QuotedLines = quotedResourceModels,
                CalculatedTotal = quotedResourceModels.Sum(m => m.CalculatedTotal),
                IndependentCostEstimateValue = quotedResourceModels.Sum(m => m.IndependentCostEstimateValue),
                TotalIncludingIndependentCostEstimate =
                    quotedResourceModels.Sum(m => m.TotalIncludingIndependentCostEstimate)
            };

            quoterModels.Add(quoterModel);
        }

        return quoterModels.ToArray();
    }

    /// <summary>
    /// Copies each resource DTO field for field into a line model, keeping input order.
    /// </summary>
    private IEnumerable<QuotationComparisonQuoteDetailsReportLineModel> CreateQuotedResourceModels(
        IEnumerable<QuotationComparisonResourceDetailsReportDto> quotedResourceDtos)
    {
        var quotedResourceModels = new List<QuotationComparisonQuoteDetailsReportLineModel>();

        foreach (var quotedResourceDto in quotedResourceDtos)
        {
            var quotedResourceModel = new QuotationComparisonQuoteDetailsReportLineModel
            {
                Name = quotedResourceDto.Name,
                Description = quotedResourceDto.Description,
                CalculatedRate = quotedResourceDto.CalculatedRate,
                FactoredQuantity = quotedResourceDto.FactoredQuantity,
                Unit = quotedResourceDto.Unit,
                CalculatedTotal = quotedResourceDto.CalculatedTotal,
                IndependentCostEstimateValue = quotedResourceDto.IndependentCostEstimateValue,
                Rate = quotedResourceDto.Rate,
                CalculatedRateIncludingIndependentCostEstimate =
                    quotedResourceDto.CalculatedRateIncludingIndependentCostEstimate,
                Currency = quotedResourceDto.Currency,
                PercentageOfIndependentCostEstimate = quotedResourceDto.PercentageOfIndependentCostEstimate,
                RateSource = quotedResourceDto.RateSource,
                TotalIncludingIndependentCostEstimate = quotedResourceDto.TotalIncludingIndependentCostEstimate
            };

            quotedResourceModels.Add(quotedResourceModel);
        }

        return quotedResourceModels.ToArray();
    }
}
