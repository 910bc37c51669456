namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

using System;
using System.Collections.Generic;
using System.Globalization;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary;

/// <summary>
///     Defines the <see cref="ProjectSummaryReportModel" />.
/// </summary>
public class ProjectSummaryReportModel : ExpertEstimationReportModel
{
    /// <summary>
    ///     Gets or sets the
    ///     <see cref="CurrencySummaryReportModel" />.
    /// </summary>
    public CurrencySummaryReportModel? CurrencyReport { get; set; }

    /// <summary>
    ///     Gets a value indicating whether to show currency
    ///     report.
    /// </summary>
    public bool ShowCurrencyReport => this.CurrencyReport != null;

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="MetricSummaryReportModel" />.
    /// </summary>
    public MetricSummaryReportModel? MetricReport { get; set; }

    /// <summary>
    ///     Gets a value indicating whether to show metric
    ///     report.
    /// </summary>
    public bool ShowMetricReport => this.MetricReport != null;

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     specific margins.
    /// </summary>
    public bool ShowSpecificMargins { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     signatures.
    /// </summary>
    public bool ShowSignatures { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     post margin adjustments.
    /// </summary>
    public bool ShowPostMarginAdjustments { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     risk and opportunities.
    /// </summary>
    public bool ShowRiskAndOpportunities { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     pre margin adjustments.
    /// </summary>
    public bool ShowPreMarginAdjustments { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     direct costs formulas.
    /// </summary>
    public bool ShowDirectCostsFormulas { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     provisional sums.
    /// </summary>
    public bool ShowProvisionalSums { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show
    ///     overhead costs formulas.
    /// </summary>
    public bool ShowOverheadCostsFormulas { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether there are
    ///     any signatures.
    /// </summary>
    public bool HasSignatures { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether has direct
    ///     cost summation lines.
    /// </summary>
    public bool HasDirectCostSummationLines { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether has overhead
    ///     cost summation lines.
    /// </summary>
    public bool HasOverheadCostSummationLines { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether all items
    ///     finished.
    /// </summary>
    public bool AllItemsFinished { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummaryReportSignatureModel" />.
    /// </summary>
    public IList<ProjectSummaryReportSignatureModel>? Signatures { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummaryReportPostAdjustmentItemModel" />.
    /// </summary>
    public IList<ProjectSummaryReportPostAdjustmentItemModel>? PostAdjustmentItems { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummaryReportRiskAndOpportunityItemModel" />.
    /// </summary>
    public IList<ProjectSummaryReportRiskAndOpportunityItemModel>? RiskAndOpportunityItems { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummaryReportProvisionalSumItemModel" />.
    /// </summary>
    public IList<ProjectSummaryReportProvisionalSumItemModel>? ProvisionalSumItems { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummaryReportPreAdjustmentItemModel" />.
    /// </summary>
    public IList<ProjectSummaryReportPreAdjustmentItemModel>? PreAdjustmentItems { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummarySummationLineReportModel" />.
    /// </summary>
    public IList<ProjectSummarySummationLineReportModel>? DirectCostsSummationLines { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummarySummationLineReportModel" />.
    /// </summary>
    public IList<ProjectSummarySummationLineReportModel>? OverheadCostsSummationLines { get; set; }

    /// <summary>
    ///     Gets or sets the direct cost total.
    /// </summary>
    public decimal DirectTotal { get; set; }

    /// <summary>
    ///     Gets or sets the direct costs total without sell
    ///     rate.
    /// </summary>
    public decimal DirectTotalWithoutResourceSell { get; set; }

    /// <summary>
    ///     Gets or sets the direct costs total with sell rate.
    /// </summary>
    public decimal DirectTotalWithResourceSell { get; set; }

    /// <summary>
    ///     Gets or sets the overhead cost total.
    /// </summary>
    public decimal OverheadTotal { get; set; }

    /// <summary>
    ///     Gets or sets the overhead costs total without sell
    ///     rate.
    /// </summary>
    public decimal OverheadTotalWithoutResourceSell { get; set; }

    /// <summary>
    ///     Gets or sets the overhead costs total with sell
    ///     rate.
    /// </summary>
    public decimal OverheadTotalWithResourceSell { get; set; }

    /// <summary>
    ///     Gets or sets the risk and opportunity total.
    /// </summary>
    public decimal RiskAndOpportunityTotal { get; set; }

    /// <summary>
    ///     Gets or sets the pre margin adjustment total.
    /// </summary>
    public decimal PremarginAdjustmentTotal { get; set; }

    /// <summary>
    ///     Gets or sets the total.
    /// </summary>
    public decimal Total { get; set; }

    /// <summary>
    ///     Gets or sets the total without sell rate.
    /// </summary>
    public decimal TotalWithoutSell { get; set; }

    /// <summary>
    ///     Gets or sets the total with sell rate.
    /// </summary>
    public decimal TotalWithSell { get; set; }

    /// <summary>
    ///     Gets or sets the
    ///     <see cref="ProjectSummaryReportMarginModel" />.
    /// </summary>
    public IReadOnlyCollection<ProjectSummaryReportMarginModel>? Margins { get; set; }

    /// <summary>
    ///     Gets or sets the direct cost margin.
    /// </summary>
    public decimal DirectCostMargin { get; set; }

    /// <summary>
    ///     Gets or sets the overhead cost margin.
    /// </summary>
    public decimal OverheadCostMargin { get; set; }

    /// <summary>
    ///     Gets or sets the risk and opportunity cost margin.
    /// </summary>
    public decimal RiskAndOpportunityCostMargin { get; set; }

    /// <summary>
    ///     Gets or sets the premargin adjustment cost margin.
    /// </summary>
    public decimal PremarginAdjustmentCostMargin { get; set; }

    /// <summary>
    ///     Gets or sets the fixed margin.
    /// </summary>
    public decimal FixedMargin { get; set; }

    /// <summary>
    ///     Gets or sets the provisional sums margin percentage.
    /// </summary>
    public decimal ProvisionalSumsMarginPercentage { get; set; }

    /// <summary>
    ///     Gets or sets the provisional sums margin.
    /// </summary>
    public decimal ProvisionalSumsMargin { get; set; }

    /// <summary>
    ///     Gets or sets the margin total from resources with
    ///     sell rates.
    /// </summary>
    public decimal MarginTotalFromResourcesWithSellRates { get; set; }

    /// <summary>
    ///     Gets or sets the margin total.
    /// </summary>
    public decimal MarginTotal { get; set; }

    /// <summary>
    ///     Gets or sets the postmargin adjustment.
    /// </summary>
    public decimal PostmarginAdjustment { get; set; }

    /// <summary>
    ///     Gets or sets the provisional sums.
    /// </summary>
    public decimal ProvisionalSums { get; set; }

    /// <summary>
    ///     Gets or sets the project total.
    /// </summary>
    public decimal ProjectTotal { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to use sell
    ///     rates.
    /// </summary>
    public bool AreSellRatesUsed { get; set; }

    /// <summary>
    ///     Gets or sets the direct cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsDirectCosts { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the direct cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />
    ///     without resource sell rates.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsDirectCostsWithoutResourceSell { get; set; } =
        null!;

    /// <summary>
    ///     Gets or sets the direct cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />
    ///     with resource sell rates.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsDirectCostsWithResourceSell { get; set; } =
        null!;

    /// <summary>
    ///     Gets or sets the overhead cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsOverheadCosts { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the overhead cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />
    ///     without resource sell rates.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsOverheadCostsWithoutResourceSell { get; set; } =
        null!;

    /// <summary>
    ///     Gets or sets the overhead cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />
    ///     with resource sell rates.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsOverheadCostsWithResourceSell { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the risk and opportunity cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsRiskAndOpportuntityCosts { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the premargin adjustment cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsPremarginAdjustmentCosts { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the subtotal cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsSubtotalCosts { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the subtotal cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />
    ///     without resource sell rates.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsSubtotalCostsWithoutResourceSell { get; set; } =
        null!;

    /// <summary>
    ///     Gets or sets the subtotal cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />
    ///     with resource sell rates.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsSubtotalCostsWithResourceSell { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the total cost's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsTotalCosts { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the direct margin's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsDirectMargin { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the overhead margin's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsOverheadMargin { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the direct specific margin's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsDirectSpecificMargin { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the overhead specific margin's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsOverheadSpecificMargin { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the risk and opportunity margin's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsRiskAndOpportunityMargin { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the premargin adjustment margin's
    ///     <see cref="ProjectSummaryReportResourceTypesModel" />.
    /// </summary>
    public ProjectSummaryReportResourceTypesModel TypeTotalsPreAdjustmentMargin { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the number of direct cost items.
    /// </summary>
    public int DirectCostItemCount { get; set; }

    /// <summary>
    ///     Gets or sets the number of unfinished direct cost
    ///     items.
    /// </summary>
    public int UnfinishedDirectCostItemCount { get; set; }

    /// <summary>
    ///     Gets or sets the number of overhead cost items.
    /// </summary>
    public int OverheadCostItemCount { get; set; }

    /// <summary>
    ///     Gets or sets the number of unfinished overhead cost
    ///     items.
    /// </summary>
    public int UnfinishedOverheadCostItemCount { get; set; }

    /// <summary>
    ///     Gets or sets the direct specific margin total.
    /// </summary>
    public decimal DirectSpecificMarginTotal { get; set; }

    /// <summary>
    ///     Gets or sets the overhead specific margin total.
    /// </summary>
    public decimal OverheadSpecificMarginTotal { get; set; }

    /// <summary>
    ///     Calculate a percentage.
    /// </summary>
    /// <param name="value">The partial value.</param>
    /// <param name="total">The full value.</param>
    /// <returns>The calculated percentage.</returns>
    static decimal CalculatePercentage(decimal? value, decimal? total)
    {
        // This wraps PercentageCalculator so that every property below uses one rule for scale and
        // for a zero or missing base. The decimal fields convert to decimal? implicitly, so a
        // caller never passes null from this class.
        return PercentageCalculator.CalculatePercentage(value, total);
    }

    #region change as needed

    // totals without sell rates

    /// <summary>
    ///     Gets the percentage of the direct cost total of the
    ///     total cost total without sell rates of the project.
    /// </summary>
    public decimal DcPercentageTotalCostWithoutResourceSell =>
        this.DcPercentageDirectCostWithoutResourceSell + this.DcPercentageOverheadCostWithoutResourceSell;

    /// <summary>
    ///     Gets the percentage of the total cost total of the
    ///     total cost total without sell rates of the project.
    /// </summary>
    public decimal TcPercentageTotalCostWithoutResourceSell =>
        this.TcPercentageDirectCostWithoutResourceSell + this.TcPercentageOverheadCostWithoutResourceSell;

    /// <summary>
    ///     Gets the percentage of the project total of the
    ///     total cost total without sell rates of the project.
    /// </summary>
    public decimal CvPercentageTotalCostWithoutResourceSell =>
        this.CvPercentageDirectCostWithoutResourceSell + this.CvPercentageOverheadCostWithoutResourceSell;

    // totals with sell rates

    /// <summary>
    ///     Gets the percentage of the direct cost total of the
    ///     total cost total with sell rates of the project.
    /// </summary>
    public decimal DcPercentageTotalCostWithResourceSell =>
        this.DcPercentageDirectCostWithResourceSell + this.DcPercentageOverheadCostWithResourceSell;

    /// <summary>
    ///     Gets the percentage of the total cost total of the
    ///     total cost total with sell rates of the project.
    /// </summary>
    public decimal TcPercentageTotalCostWithResourceSell =>
        this.TcPercentageDirectCostWithResourceSell + this.TcPercentageOverheadCostWithResourceSell;

    /// <summary>
    ///     Gets the percentage of the project total of the
    ///     total cost total with sell rates of the project.
    /// </summary>
    public decimal CvPercentageTotalCostWithResourceSell =>
        this.CvPercentageDirectCostWithResourceSell + this.CvPercentageOverheadCostWithResourceSell;

    // Total

    /// <summary>
    ///     Gets the percentage of the direct cost from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentageDirectCost => CalculatePercentage(this.DirectTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the total cost from the
    ///     overall direct cost without resource sell rates.
    /// </summary>
    public decimal DcPercentageDirectCostWithoutResourceSell =>
        CalculatePercentage(this.DirectTotalWithoutResourceSell, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the total cost from the
    ///     overall direct cost with resource sell rates.
    /// </summary>
    public decimal DcPercentageDirectCostWithResourceSell =>
        CalculatePercentage(this.DirectTotalWithResourceSell, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work cost from
    ///     the overall direct cost.
    /// </summary>
    public decimal DcPercentageOverheadCost => CalculatePercentage(this.OverheadTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work cost from
    ///     the overall direct cost without sell rates.
    /// </summary>
    public decimal DcPercentageOverheadCostWithoutResourceSell =>
        CalculatePercentage(this.OverheadTotalWithoutResourceSell, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work cost from
    ///     the overall direct cost with sell rates.
    /// </summary>
    public decimal DcPercentageOverheadCostWithResourceSell =>
        CalculatePercentage(this.OverheadTotalWithResourceSell, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the risk and opportunity from
    ///     the overall direct cost.
    /// </summary>
    public decimal DcPercentageRiskAndOpportunityCost =>
        CalculatePercentage(this.RiskAndOpportunityTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the cost adjustments from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentagePreAdjustmentCost =>
        CalculatePercentage(this.PremarginAdjustmentTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the total cost from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentageTotalCost => CalculatePercentage(this.Total, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the direct margin from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentageDirectMargin => CalculatePercentage(this.DirectCostMargin, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work margin
    ///     from the overall direct cost.
    /// </summary>
    public decimal DcPercentageOverheadMargin => CalculatePercentage(this.OverheadCostMargin, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the risk and opportunity
    ///     margin from the overall direct cost.
    /// </summary>
    public decimal DcPercentageRiskAndOpportunityMargin =>
        CalculatePercentage(this.RiskAndOpportunityCostMargin, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the cost adjustments margin
    ///     from the overall direct cost.
    /// </summary>
    public decimal DcPercentagePreAdjustmentMargin =>
        CalculatePercentage(this.PremarginAdjustmentCostMargin, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the provisional sums margin
    ///     from the overall direct cost.
    /// </summary>
    public decimal DcPercentageProvisionalMargin => CalculatePercentage(
        this.ProvisionalSumsMargin,
        this.DirectTotal
    );

    /// <summary>
    ///     Gets the percentage of the specific direct cost
    ///     margin from the overall direct cost.
    /// </summary>
    public decimal DcPercentageDirectSpecificMargin =>
        CalculatePercentage(this.DirectSpecificMarginTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the specific additional work
    ///     margin from the overall direct cost.
    /// </summary>
    public decimal DcPercentageOverheadSpecificMargin =>
        CalculatePercentage(this.OverheadSpecificMarginTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the resource sell rate margin
    ///     from the overall direct cost.
    /// </summary>
    public decimal DcPercentageResourceSellRateMargin =>
        CalculatePercentage(this.MarginTotalFromResourcesWithSellRates, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the fixed margin from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentageFixedMargin => CalculatePercentage(this.FixedMargin, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the total margin from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentageTotalMargin => CalculatePercentage(this.MarginTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the post adjustments from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentagePostAdjustmentTotal =>
        CalculatePercentage(this.PostmarginAdjustment, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the provisional sums from the
    ///     overall direct cost.
    /// </summary>
    public decimal DcPercentageProvisionalTotal => CalculatePercentage(this.ProvisionalSums, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the project from the overall
    ///     direct cost.
    /// </summary>
    public decimal DcPercentageProjectTotal => CalculatePercentage(this.ProjectTotal, this.DirectTotal);

    /// <summary>
    ///     Gets the percentage of the direct cost from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentageDirectCost => CalculatePercentage(this.DirectTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the direct cost without sell
    ///     rates from the overall total cost.
    /// </summary>
    public decimal TcPercentageDirectCostWithoutResourceSell =>
        CalculatePercentage(this.DirectTotalWithoutResourceSell, this.Total);

    /// <summary>
    ///     Gets the percentage of the direct cost with sell
    ///     rates from the overall total cost.
    /// </summary>
    public decimal TcPercentageDirectCostWithResourceSell =>
        CalculatePercentage(this.DirectTotalWithResourceSell, this.Total);

    /// <summary>
    ///     Gets the percentage of the additional work cost from
    ///     the overall total cost.
    /// </summary>
    public decimal TcPercentageOverheadCost => CalculatePercentage(this.OverheadTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the additional work cost
    ///     without resource sell rates from the overall total
    ///     cost.
    /// </summary>
    public decimal TcPercentageOverheadCostWithoutResourceSell =>
        CalculatePercentage(this.OverheadTotalWithoutResourceSell, this.Total);

    /// <summary>
    ///     Gets the percentage of the additional work cost with
    ///     sell rates from the overall total cost.
    /// </summary>
    public decimal TcPercentageOverheadCostWithResourceSell =>
        CalculatePercentage(this.OverheadTotalWithResourceSell, this.Total);

    /// <summary>
    ///     Gets the percentage of the risk and opportunity cost
    ///     from the overall total cost.
    /// </summary>
    public decimal TcPercentageRiskAndOpportunityCost =>
        CalculatePercentage(this.RiskAndOpportunityTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the cost adjustments from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentagePreAdjustmentCost =>
        CalculatePercentage(this.PremarginAdjustmentTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the total cost from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentageTotalCost => CalculatePercentage(this.Total, this.Total);

    /// <summary>
    ///     Gets the percentage of the direct margin from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentageDirectMargin => CalculatePercentage(this.DirectCostMargin, this.Total);

    /// <summary>
    ///     Gets the percentage of the additional work margin
    ///     from the overall total cost.
    /// </summary>
    public decimal TcPercentageOverheadMargin => CalculatePercentage(this.OverheadCostMargin, this.Total);

    /// <summary>
    ///     Gets the percentage of the risk and opportunity
    ///     margin from the overall total cost.
    /// </summary>
    public decimal TcPercentageRiskAndOpportunityMargin =>
        CalculatePercentage(this.RiskAndOpportunityCostMargin, this.Total);

    /// <summary>
    ///     Gets the percentage of the cost adjustments margin
    ///     from the overall total cost.
    /// </summary>
    public decimal TcPercentagePreAdjustmentMargin =>
        CalculatePercentage(this.PremarginAdjustmentCostMargin, this.Total);

    /// <summary>
    ///     Gets the percentage of the provisional sums margin
    ///     from the overall total cost.
    /// </summary>
    public decimal TcPercentageProvisionalMargin => CalculatePercentage(this.ProvisionalSumsMargin, this.Total);

    /// <summary>
    ///     Gets the percentage of the specific direct cost
    ///     margin from the overall total cost.
    /// </summary>
    public decimal TcPercentageDirectSpecificMargin =>
        CalculatePercentage(this.DirectSpecificMarginTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the specific additional work
    ///     margin from the overall total cost.
    /// </summary>
    public decimal TcPercentageOverheadSpecificMargin =>
        CalculatePercentage(this.OverheadSpecificMarginTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the resource sell rate margin
    ///     from the overall total cost.
    /// </summary>
    public decimal TcPercentageResourceSellRateMargin =>
        CalculatePercentage(this.MarginTotalFromResourcesWithSellRates, this.Total);

    /// <summary>
    ///     Gets the percentage of the fixed margin from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentageFixedMargin => CalculatePercentage(this.FixedMargin, this.Total);

    /// <summary>
    ///     Gets the percentage of the total margin from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentageTotalMargin => CalculatePercentage(this.MarginTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the post adjustments from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentagePostAdjustmentTotal =>
        CalculatePercentage(this.PostmarginAdjustment, this.Total);

    /// <summary>
    ///     Gets the percentage of the provisional sums from the
    ///     overall total cost.
    /// </summary>
    public decimal TcPercentageProvisionalTotal => CalculatePercentage(this.ProvisionalSums, this.Total);

    /// <summary>
    ///     Gets the percentage of the project from the overall
    ///     total cost.
    /// </summary>
    public decimal TcPercentageProjectTotal => CalculatePercentage(this.ProjectTotal, this.Total);

    /// <summary>
    ///     Gets the percentage of the direct cost from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentageDirectCost => CalculatePercentage(this.DirectTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the direct cost without sell
    ///     rates from the overall project.
    /// </summary>
    public decimal CvPercentageDirectCostWithoutResourceSell =>
        CalculatePercentage(this.DirectTotalWithoutResourceSell, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the direct cost with sell
    ///     rates from the overall project.
    /// </summary>
    public decimal CvPercentageDirectCostWithResourceSell =>
        CalculatePercentage(this.DirectTotalWithResourceSell, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work cost from
    ///     the overall project.
    /// </summary>
    public decimal CvPercentageOverheadCost => CalculatePercentage(this.OverheadTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work cost
    ///     without sell rates from the overall project.
    /// </summary>
    public decimal CvPercentageOverheadCostWithoutResourceSell =>
        CalculatePercentage(this.OverheadTotalWithoutResourceSell, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work cost with
    ///     sell rates from the overall project.
    /// </summary>
    public decimal CvPercentageOverheadCostWithResourceSell =>
        CalculatePercentage(this.OverheadTotalWithResourceSell, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the risk and opportunity cost
    ///     from the overall project.
    /// </summary>
    public decimal CvPercentageRiskAndOpportunityCost =>
        CalculatePercentage(this.RiskAndOpportunityTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the cost adjustments from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentagePreAdjustmentCost =>
        CalculatePercentage(this.PremarginAdjustmentTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the total cost from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentageTotalCost => CalculatePercentage(this.Total, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the direct margin from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentageDirectMargin => CalculatePercentage(this.DirectCostMargin, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the additional work margin
    ///     from the overall project.
    /// </summary>
    public decimal CvPercentageOverheadMargin =>
        CalculatePercentage(this.OverheadCostMargin, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the risk and opportunity
    ///     margin from the overall project.
    /// </summary>
    public decimal CvPercentageRiskAndOpportunityMargin =>
        CalculatePercentage(this.RiskAndOpportunityCostMargin, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the cost adjustments margin
    ///     from the overall project.
    /// </summary>
    public decimal CvPercentagePreAdjustmentMargin =>
        CalculatePercentage(this.PremarginAdjustmentCostMargin, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the provisional sums margin
    ///     from the overall project.
    /// </summary>
    public decimal CvPercentageProvisionalMargin => CalculatePercentage(this.ProvisionalSumsMargin, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the specific direct cost
    ///     margin from the overall project.
    /// </summary>
    public decimal CvPercentageDirectSpecificMargin =>
        CalculatePercentage(this.DirectSpecificMarginTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the specific additional work
    ///     margin from the overall project.
    /// </summary>
    public decimal CvPercentageOverheadSpecificMargin =>
        CalculatePercentage(this.OverheadSpecificMarginTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the resource sell rate margin
    ///     from the overall project.
    /// </summary>
    public decimal CvPercentageResourceSellRateMargin =>
        CalculatePercentage(this.MarginTotalFromResourcesWithSellRates, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the fixed margin from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentageFixedMargin => CalculatePercentage(this.FixedMargin, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the total margin from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentageTotalMargin => CalculatePercentage(this.MarginTotal, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the post adjustments from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentagePostAdjustmentTotal =>
        CalculatePercentage(this.PostmarginAdjustment, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the provisional sums from the
    ///     overall project.
    /// </summary>
    public decimal CvPercentageProvisionalTotal =>
        CalculatePercentage(this.ProvisionalSums, this.ProjectTotal);

    /// <summary>
    ///     Gets the percentage of the project from the overall
    ///     project.
    /// </summary>
    public decimal CvPercentageProjectTotal => CalculatePercentage(this.ProjectTotal, this.ProjectTotal);

    #endregion change as needed

    #region UnitTotals

    /// <summary>
    ///     Gets or sets the dictionary of unit totals for direct
    ///     resources.
    /// </summary>
    public IReadOnlyDictionary<string, decimal>? DirectUnitTotals { get; set; }

    /// <summary>
    ///     Gets or sets the dictionary of unit totals for
    ///     overhead resources.
    /// </summary>
    public IReadOnlyDictionary<string, decimal>? OverheadUnitTotals { get; set; }

    /// <summary>
    ///     Gets or sets the dictionary of carbon factor totals
    ///     for direct costs.
    /// </summary>
    public IReadOnlyDictionary<Guid, decimal>? DirectCarbonFactorTotals { get; set; }

    /// <summary>
    ///     Gets or sets the dictionary of carbon factor totals
    ///     for overhead costs.
    /// </summary>
    public IReadOnlyDictionary<Guid, decimal>? OverheadCarbonFactorTotals { get; set; }

    /// <summary>
    ///     Gets or sets the dictionary of total unit quantities
    ///     used in the estimate.
    /// </summary>
    public IReadOnlyDictionary<string, decimal>? UnitTotals { get; set; }

    /// <summary>
    ///     Gets or sets the collection of selected units.
    /// </summary>
    public IReadOnlyCollection<string>? SelectedUnits { get; set; }

    /// <summary>
    ///     Gets or sets the collection of selected factor
    ///     item selection statuses.
    /// </summary>
    public IReadOnlyCollection<ItemSelectionModel>? SelectedFactors { get; set; }

    /// <summary>
    ///     Gets or sets the collection of carbon factors
    ///     (definitions/metadata).
    /// </summary>
    public CarbonFactorDto[]? CarbonFactors { get; set; }

    /// <summary>
    ///     Gets the unit total for a specific unit from the given unit totals.
    /// </summary>
    /// <param name="unitTotals">The unit totals.</param>
    /// <param name="unit">The unit.</param>
    /// <returns>The unit total as string, or string.Empty if unavailable.</returns>
    public string GetUnitTotal(IReadOnlyDictionary<string, decimal>? unitTotals, string unit)
    {
        // A missing dictionary gives an empty cell rather than "0". The report can then tell "no
        // data" apart from a real zero total.
        if (unitTotals == null)
        {
            return string.Empty;
        }

        // A unit that is not in the dictionary also gives an empty string, while a stored 0 is
        // still shown as "0".
        if (!unitTotals.TryGetValue(unit, out var total))
        {
            return string.Empty;
        }

        // This uses the current culture, so the decimal separator follows the user's locale. The
        // text is for display only and is not meant to be parsed back.
        return total.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>
    ///     Gets the combined project unit total for a specific unit (direct + overhead).
    /// </summary>
    /// <param name="unit">The unit.</param>
    /// <returns>The combined unit total as string, or string.Empty if unavailable.</returns>
    public string GetUnitProjectTotal(string unit)
    {
        // The method returns early only when both dictionaries are null. If only one is null, the
        // lookup still goes ahead in the other.
        if (this.DirectUnitTotals == null && this.OverheadUnitTotals == null)
        {
            return string.Empty;
        }

        // These start at zero because, with the null-conditional below, TryGetValue may never run.
        // Without the initial values the compiler would reject reading them.
        decimal directTotal = 0;
        decimal overheadTotal = 0;
        // A null dictionary makes the ?. expression null, and ?? turns that into false. So a
        // missing dictionary counts the same as a missing unit.
        var hasDirect = this.DirectUnitTotals?.TryGetValue(unit, out directTotal) ?? false;
        var hasOverhead = this.OverheadUnitTotals?.TryGetValue(unit, out overheadTotal) ?? false;

        // The result is empty only when neither side has the unit. If only one side has it, that
        // side's value is shown alone.
        if (!hasDirect && !hasOverhead)
        {
            return string.Empty;
        }

        // A side without the unit adds zero. For example, a direct total of 12.5 and an overhead
        // total of 3 give 15.5, and a direct 12.5 with no overhead entry gives 12.5.
        var total = (hasDirect ? directTotal : 0) + (hasOverhead ? overheadTotal : 0);
        return total.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>
    ///     Gets the carbon factor total for a specific carbon factor from the given carbon factor totals.
    /// </summary>
    /// <param name="carbonFactors">The carbon factor totals.</param>
    /// <param name="carbonFactorId">The carbon factor id.</param>
    /// <returns>The carbon factor total as string, or string.Empty if unavailable.</returns>
    public string GetCarbonFactorTotal(IReadOnlyDictionary<Guid, decimal>? carbonFactors, Guid carbonFactorId)
    {
        // A null dictionary gives an empty cell, not "0", so a missing factor can be told apart
        // from a zero factor.
        if (carbonFactors == null)
        {
            return string.Empty;
        }

        // A factor id that is not in the dictionary gives an empty string, while a stored 0 is
        // still formatted as "0".
        if (!carbonFactors.TryGetValue(carbonFactorId, out var total))
        {
            return string.Empty;
        }

        // This uses the current culture, as the unit totals do, so the separators match the rest
        // of the report.
        return total.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>
    ///     Gets the combined project carbon factor total for a specific factor (direct + overhead).
    /// </summary>
    /// <param name="factorId">The carbon factor id.</param>
    /// <returns>The combined carbon factor total as string, or string.Empty if unavailable.</returns>
    public string GetFactorProjectTotal(Guid factorId)
    {
        // The method returns empty only when both carbon dictionaries are null. If only one is
        // null, the other is still searched.
        if (this.DirectCarbonFactorTotals == null && this.OverheadCarbonFactorTotals == null)
        {
            return string.Empty;
        }

        // These start at zero because the TryGetValue calls below are skipped when their
        // dictionary is null. The compiler needs them assigned before they are read.
        decimal directTotal = 0;
        decimal overheadTotal = 0;
        // A null dictionary turns the whole expression into null, and ?? makes that false, so it
        // counts as "factor not present".
        var hasDirect = this.DirectCarbonFactorTotals?.TryGetValue(
                factorId,
                out directTotal
            ) ?? false;
        var hasOverhead = this.OverheadCarbonFactorTotals?.TryGetValue(factorId, out overheadTotal) ?? false;

        // The result is empty only when the factor is in neither dictionary. A factor present on
        // one side is still shown.
        if (!hasDirect && !hasOverhead)
        {
            return string.Empty;
        }

        // A missing side counts as zero. For example, direct 4.2 and overhead 0.8 give 5.0, and
        // direct 4.2 with no overhead entry gives 4.2.
        var total = (hasDirect ? directTotal : 0) + (hasOverhead ? overheadTotal : 0);
        return total.ToString(CultureInfo.CurrentCulture);
    }

    #endregion UnitTotals
}
