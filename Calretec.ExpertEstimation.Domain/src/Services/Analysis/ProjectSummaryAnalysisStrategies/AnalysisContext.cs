/*
 * Holds the shared state that the summary-analysis generators read and write while they build a
 * project summary. It keeps the source aggregates, display options copied from the analysis
 * options, a dictionary of summary items keyed by id, and a counter for new ids. The constructor
 * works out the figures later steps need: the provisional sum total, the summed post-margin
 * adjustments, per-resource-type cost totals, the contract value, the direct total and the total
 * cost. Generators take ids from GenerateId, store their items in Items, and later roll-ups read
 * those items back by ParentId.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;
using MarginSettings = Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate.MarginSettings;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public class AnalysisContext
    {
        /// <summary>
        /// Next id that GenerateId hands out; it starts at 0 unless set, so the first generated
        /// item gets id 0.
        /// </summary>
        public int CurrentId { get; set; }

        /// <summary>
        /// Every summary item built during the analysis, keyed by its Id; roll-ups find children
        /// here by matching ParentId.
        /// </summary>
        public Dictionary<int, SummaryItemDto> Items { get; private set; }

        public Entities.ProjectAggregate.Project Project { get; private set; }

        public Entities.EstimatedCostsAggregate.EstimatedCosts EstimatedCosts { get; private set; }

        public MarginResults MarginResults { get; private set; }

        public MarginSettings MarginSettings { get; private set; }

        public bool HideZeroValueSummaryItems { get; private set; }

        public bool ShowProvisionalSumDetails { get; private set; }

        public bool ShowPostAdjustmentDetails { get; private set; }

        public bool ShowRiskAndOpportunitiesDetails { get; private set; }

        public bool ShowPreAdjustmentDetails { get; private set; }

        public IDictionary<int, GroupingCustomisationDto> DirectCostGroupingCustomisations { get; set; }

        public IDictionary<int, GroupingCustomisationDto> OverheadCostGroupingCustomisations { get; set; }

        public ProjectMarginResults ProjectMarginResults { get; private set; }

        public decimal ProvisonalSumTotal { get; set; }

        public decimal PostAdjustments { get; set; }
        
        public bool IgnoreSellRates { get; set; }

        public decimal ContractValue { get; set; }

        public decimal DirectTotal { get; set; }

        public decimal TotalCost { get; set; }

        /// <summary>
        /// Cost subtotals per resource type, filled once in the constructor for the non-group
        /// resource types only.
        /// </summary>
        public Dictionary<ResourceType, EstimateCostTotals> EstimateCostTypeTotals { get; private set; }

        public AnalysisContext(
            Entities.ProjectAggregate.Project project,
            Entities.EstimatedCostsAggregate.EstimatedCosts estimatedCosts,
            MarginResults marginResults,
            MarginSettings marginSettings,
            IDirectCostScheduleCalculationResults directCostScheduleCalculationResults,
            ProjectAnalysisOptionsDto analysisOptions)
        {
            Project = project;
            EstimatedCosts = estimatedCosts;
            MarginResults = marginResults;
            MarginSettings = marginSettings;

            // Option flags and grouping customisations are copied once here, so later changes to
            // analysisOptions do not reach this context.
            HideZeroValueSummaryItems = analysisOptions.HideZeroValueSummaryItems;
            DirectCostGroupingCustomisations = analysisOptions.ScheduleGroupingOptions.Direct;
            OverheadCostGroupingCustomisations = analysisOptions.ScheduleGroupingOptions.Overhead;
            ShowProvisionalSumDetails = analysisOptions.ShowProvisionalSumDetails;
            ShowPostAdjustmentDetails = analysisOptions.ShowPostAdjustmentDetails;
            ShowRiskAndOpportunitiesDetails = analysisOptions.ShowRiskAndOpportunitiesDetails;
            ProjectMarginResults = marginResults.ProjectMarginResults;
            ShowPreAdjustmentDetails = analysisOptions.ShowPreAdjustmentDetails;
            
            Items = new Dictionary<int, SummaryItemDto>();
            ProvisonalSumTotal = directCostScheduleCalculationResults.ProvisionalSumTotal;
            // Null amounts count as zero, so adjustments of 100, null and -20 give 80; an empty
            // list gives 0.
            PostAdjustments = marginSettings.ProjectMarginSettings.PostMarginAdjustments.Sum(i => i.Amount.GetValueOrDefault());

            EstimateCostTypeTotals = new Dictionary<ResourceType, EstimateCostTotals>();
            // Each non-group resource type gets one entry, with every null subtotal turned into
            // zero.
            CommonConstants.NonGroupResourceTypes.ForEach(type =>
            {
                EstimateCostTypeTotals[type] = new EstimateCostTotals
                {
                    Direct = EstimatedCosts.ProjectEstimatedCosts.ResourceTypeCosts[type].DirectTotal.GetValueOrDefault(),
                    Overhead = EstimatedCosts.ProjectEstimatedCosts.ResourceTypeCosts[type].OverheadTotal.GetValueOrDefault(),
                    RiskAndOpportunity = EstimatedCosts.ProjectEstimatedCosts.ResourceTypeCosts[type].RiskAndOpportunitiesTotal.GetValueOrDefault(),
                    Preadjustment = EstimatedCosts.ProjectEstimatedCosts.ResourceTypeCosts[type].PremarginAdjustmentsTotal.GetValueOrDefault()
                };
            });

            // True only when the project's sell-rate mode is IgnoreSellRates; every other mode
            // gives false.
            IgnoreSellRates = Project.SpreadCalculatorSettings.CalculateResourceSellRateType == CalculateResourceSellRateMode.IgnoreSellRates;

            // These three totals are the denominators that SetPercentages uses for each item's
            // percentage fields.
            ContractValue = ProjectMarginResults.ProjectTotal;
            DirectTotal = EstimatedCosts.ProjectEstimatedCosts.DirectTotal;
            TotalCost = EstimatedCosts.ProjectEstimatedCosts.Total;
        }

        /// <summary>
        /// Returns the current value and then advances the counter, so with CurrentId at 5 the call
        /// returns 5 and leaves 6.
        /// </summary>
        public int GenerateId()
        {
            var id = CurrentId;
            CurrentId++;

            return id;
        }

        /// <summary>
        /// Because this is a struct, a value read from EstimateCostTypeTotals is a copy, and
        /// changing it leaves the stored entry unchanged.
        /// </summary>
        public struct EstimateCostTotals
        {
            public decimal Direct { get; set; }

            public decimal Overhead { get; set; }

            public decimal RiskAndOpportunity { get; set; }

            public decimal Preadjustment { get; set; }
        }
    }
}
