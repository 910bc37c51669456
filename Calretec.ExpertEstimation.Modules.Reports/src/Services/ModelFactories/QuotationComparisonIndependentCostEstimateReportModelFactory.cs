/*
 * Turns a quotation comparison independent cost estimate report DTO and the user's report options
 * into the report model. BuildModel keeps the options in a field, then maps each comparison to a
 * model and sorts the comparisons by name. Within each comparison, quoters are filtered to the
 * selected ids when a selection exists and sorted by rank. Each quoter's cost estimate lines are
 * built by GroupResourcesReportModelFactory.CreateCostEstimateLine, using one name-indexed
 * resource dictionary per build. The private helpers read the stored options, so they only work
 * after BuildModel has set them.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public sealed class QuotationComparisonIndependentCostEstimateReportModelFactory : IQuotationComparisonIndependentCostEstimateReportModelFactory,
    IReportModelFactory<QuotationComparisonIndependentCostEstimateReportModel, QuotationComparisonsIndependentCostEstimateReportDto, QuotationComparisonIndependentCostEstimateReportOptionsViewModel>
{
    private readonly IReportInformationModelFactory _reportInformationModelFactory;
    /// <summary>
    /// Holds the options from the latest BuildModel call; CreateQuoteReportModels and
    /// CreateQuoteReportModel read it instead of taking the options as parameters.
    /// </summary>
    private QuotationComparisonIndependentCostEstimateReportOptionsViewModel _optionsViewModel;

    public QuotationComparisonIndependentCostEstimateReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
    {
        _reportInformationModelFactory = reportInformationModelFactory;
    }

    public QuotationComparisonIndependentCostEstimateReportModel BuildModel(
        QuotationComparisonsIndependentCostEstimateReportDto reportDto,
        QuotationComparisonIndependentCostEstimateReportOptionsViewModel optionsViewModel)
    {
        // Has to be assigned before the comparisons are enumerated below, because the quoter
        // mapping reads this field while the sequence is being materialised.
        _optionsViewModel = optionsViewModel;
        var roundings = optionsViewModel.DisplayRoundings;

        // ToArray forces the lazy comparison sequence now, while the field still holds these
        // options; OrderBy sorts by Name with the default comparer.
        var comparisons = CreateComparisonDetailsModels(reportDto.Comparisons, reportDto.Resources, roundings)
            .OrderBy(cd => cd.Name)
            .ToArray();

        return new QuotationComparisonIndependentCostEstimateReportModel
        {
            Comparisons = comparisons,
            ReportInformation = _reportInformationModelFactory.BuildModel(
                reportDto.HasProjectWarnings,
                reportDto.HasProjectErrors,
                reportDto.ProjectTenderNumber,
                optionsViewModel.ReportOptionsModel,
                "{0}",
                null),
            CostEstimateLineVisibility = optionsViewModel.ReportOptionsModel.CostEstimateLineVisibility,
            ShowResourceList = optionsViewModel.ReportOptionsModel.ShowResourceList,
            UnitsToSummarise = optionsViewModel.UnitsToSummarise?.SelectedItemNames.ToHashSet() ?? new HashSet<string>()
        };
    }

    private IEnumerable<QuotationComparisonIndependentCostEstimateComparisonModel> CreateComparisonDetailsModels(
        IReadOnlyCollection<QuotationComparisonIndependentCostEstimateItemReportDto> comparisonDtos,
        ResourceForReportDto[] resources,
        DisplayRoundings roundings)
    {
        // Built once per report and shared by every quoter and cost estimate line, so each line
        // looks up resources by name instead of scanning the array.
        var resourcesByName = resources.ToDictionaryWithCapacity(resource => resource.ResourceName);

        return comparisonDtos.Select(c =>
        {
            // Quoters are listed in ascending Rank order, e.g. ranks 3, 1, 2 become 1, 2, 3.
            // ToList materialises them inside this lambda.
            var quoters = CreateQuoteReportModels(c.Quoters, resourcesByName, roundings)
                .OrderBy(q => q.Rank)
                .ToList();

            return new QuotationComparisonIndependentCostEstimateComparisonModel
            {
                Name = c.ComparisonName,
                Description = c.ComparisonDescription,
                Quoters = quoters,
            };
        });
    }

    private IEnumerable<QuotationComparisonIndependentCostEstimateQuoterModel> CreateQuoteReportModels(
        IEnumerable<IndependentCostEstimateQuoterDto> quoters,
        IDictionary<string, ResourceForReportDto> resourcesByName,
        DisplayRoundings roundings)
    {
        // A null anywhere in the chain gives a null set, which means no filtering. An empty id
        // list gives an empty set, which removes every quoter.
        var selectedIds = _optionsViewModel?.ReportOptionsModel?.SelectedQuoterIds?.ToHashSet();

        if (selectedIds == null)
        {
            return quoters.Select(q => CreateQuoteReportModel(q, resourcesByName, roundings));
        }

        // With selected ids {3, 7}, only quoters whose Id is 3 or 7 are kept, and their order is
        // unchanged until the caller sorts them by rank.
        return quoters
            .Where(q => selectedIds.Contains(q.Id))
            .Select(q => CreateQuoteReportModel(q, resourcesByName, roundings));
    }

    private QuotationComparisonIndependentCostEstimateQuoterModel CreateQuoteReportModel(
        IndependentCostEstimateQuoterDto quoterDto,
        IDictionary<string, ResourceForReportDto> resourcesByName,
        DisplayRoundings roundings)
    {
        // These option values are read once per quoter and then passed unchanged to every one of
        // its cost estimate lines.
        var substituteLineResourceDescription = _optionsViewModel.ReportOptionsModel.SubstituteLineResourceDescription;
        var showDefineValue = _optionsViewModel.ReportOptionsModel.ShowDefineValue;
        var groupResourceDepth = _optionsViewModel.ReportOptionsModel.GroupResourceDepth;
        var costEstimateLineVisibility = _optionsViewModel.ReportOptionsModel.CostEstimateLineVisibility;
        var unitsToSummarise = _optionsViewModel.UnitsToSummarise.SelectedItemNames;
        // Always false here, so this flag never changes the lines this report builds.
        var onlyShowResourcesWithAllocationsOrCostEstimateAllocations = false;

        var quoterModel = new QuotationComparisonIndependentCostEstimateQuoterModel
        {
            IsSelected = quoterDto.IsSelected,
            Rank = quoterDto.Rank,
            QuoterName = quoterDto.QuoterName,
            Notes = quoterDto.Notes,
            CalculatedTotal = quoterDto.CalculatedTotal.RoundAndToString(roundings.ReportTotal),
            IndependentCostEstimateTotal = quoterDto.IndependentCostEstimateTotal.RoundAndToString(roundings.ReportTotal),
            QuoteTotal = quoterDto.QuoteTotal.RoundAndToString(roundings.ReportTotal),
            PercentDifference = quoterDto.PercentDifference.RoundAndToString(roundings.ReportPercentage),
            Status = quoterDto.Status,
            ResourceList = quoterDto.ResourceList,
            IndependentCostEstimateItems = quoterDto.IndependentCostEstimateLines
                ?.Select(line => CreateCostEstimateLineReportModel(
                    roundings,
                    substituteLineResourceDescription,
                    showDefineValue,
                    groupResourceDepth,
                    costEstimateLineVisibility,
                    line,
                    quoterDto.CostEstimateCalculationMode,
                    resourcesByName,
                    unitsToSummarise,
                    onlyShowResourcesWithAllocationsOrCostEstimateAllocations))
                .ToArray(),
        };

        // Unit summaries are filled in only when at least one unit is selected. A null or empty
        // selection leaves the quoter without them.
        var unitsToSummariseSet = _optionsViewModel.UnitsToSummarise?.SelectedItemNames.ToHashSet() ?? new HashSet<string>();
        if (unitsToSummariseSet.Count > 0)
        {
            quoterModel.PopulateUnitSummaries(quoterDto.ResourceUsage, unitsToSummariseSet);
        }

        return quoterModel;
    }

    /// <summary>
    /// Stateless adapter that maps this report's parameter set onto the shared cost estimate line
    /// builder.
    /// </summary>
    private static CostEstimateLineReportModel CreateCostEstimateLineReportModel(
        DisplayRoundings roundings,
        bool substituteLineResourceDescription,
        bool showDefineValue,
        int groupResourceDepth,
        CostEstimateLineVisibility costEstimateLineVisibility,
        CostEstimateLineReportDto line,
        Calretec.ExpertEstimation.Enums.CostEstimateCalculationMode costEstimateCalculationMode,
        IDictionary<string, ResourceForReportDto> resourcesByName,
        ISet<string> unitsToSummarise,
        bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations)
    {
        // Passes the fixed values 0, 1.0m and null in their positions. Every other argument comes
        // straight from the caller.
        return GroupResourcesReportModelFactory.CreateCostEstimateLine(
            substituteLineResourceDescription,
            showDefineValue,
            groupResourceDepth,
            costEstimateLineVisibility,
            0,
            costEstimateCalculationMode,
            1.0m,
            line,
            unitsToSummarise,
            resourcesByName,
            null,
            roundings,
            onlyShowResourcesWithAllocationsOrCostEstimateAllocations);
    }
}
