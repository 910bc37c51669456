/*
 * Turns a project summary report DTO, fixed at construction, and per-call report options into the
 * flat ProjectSummaryReportModel that a report renders. Create copies headline totals and margins
 * from the DTO. It gates display sections by option flags and by product edition. It maps each
 * list in the DTO through the public item builders. Those builders express an amount as a ratio of
 * three bases: the estimated direct total, the estimated total and the margin-results project
 * total, each ratio being zero when its base is zero. Per-resource-type figures are pulled out
 * with one selector per column, and enabled project margins are built last from the finished
 * model's totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class ProjectSummaryReportModelFactory : IProjectSummaryReportModelFactory
    {
        /// <summary>
        /// Builds the report header block from the DTO's warning and error flags, tender number and
        /// the report options.
        /// </summary>
        private readonly IReportInformationModelFactory _informationModelFactory;
        /// <summary>
        /// Queried on each Create call; an edition of Enterprise or higher turns on the
        /// specific-margin columns.
        /// </summary>
        private readonly IProductEditionProvider _editionProvider;
        /// <summary>
        /// Supplies every figure and is set once, so repeated Create calls with different options
        /// report on the same project data.
        /// </summary>
        private readonly ProjectSummaryReportDto _dto;
        /// <summary>
        /// Set at the start of each Create call and read only by Create, so it holds the options of
        /// the latest call.
        /// </summary>
        private ProjectSummaryReportOptionsViewModel _reportOptionsVm;

        /// <summary>
        /// Stores its three arguments without null checks; a null argument fails only when Create
        /// or an item builder dereferences it.
        /// </summary>
        public ProjectSummaryReportModelFactory(IReportInformationModelFactory informationModelFactory, IProductEditionProvider editionProvider,
            ProjectSummaryReportDto dto)
        {
            _informationModelFactory = informationModelFactory;
            _editionProvider = editionProvider;
            _dto = dto;
        }

        /// <summary>
        /// Builds the model in two stages: the object initializer fills fields from the DTO and
        /// options, then later assignments add units, factors and carbon data, and finally margins.
        /// Margins include only enabled project margins. A margin whose Id has no entry in
        /// MarginResults gets a result of zero rather than throwing, and each margin receives the
        /// model's ProjectTotal, DirectTotal and Total. A null optionsViewModel or null DTO
        /// collection throws a NullReferenceException inside the initializer.
        /// </summary>
        public ProjectSummaryReportModel Create(ProjectSummaryReportOptionsViewModel optionsViewModel)
        {
            // Stored before the initializer runs, because the initializer reads most option flags
            // through this field.
            _reportOptionsVm = optionsViewModel;
            // Summation lines are mapped and then sorted by LineNumber, while adjustment,
            // risk-and-opportunity and provisional-sum items keep the DTO's order. Every
            // resource-type column comes from CreateResourceTypeModel with a different selector. A
            // null MarginTotalFromResourcesWithSellRates becomes zero. AreSellRatesUsed is true
            // for every sell-rate mode except IgnoreSellRates. AllItemsFinished adds the two
            // unfinished counts in a checked context, so a sum past the range of its type throws
            // OverflowException instead of wrapping. For example, 3 unfinished direct and 0
            // unfinished overhead items give 3, so false.
            var model = new ProjectSummaryReportModel
            {
                ReportInformation = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors,
                    _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
                ShowSpecificMargins = _editionProvider.GetEdition().IsAtLeast(FeatureToggling.Editions.Enterprise),
                ShowSignatures = _reportOptionsVm.ReportOptionsModel.ShowSignatures,
                HasSignatures = _reportOptionsVm.ReportOptionsModel.Signatures.Count > 0,
                Signatures = _reportOptionsVm.ReportOptionsModel.Signatures,
                ShowDirectCostsFormulas = _reportOptionsVm.ReportOptionsModel.ShowDirectCostsFormulas,
                HasDirectCostSummationLines = _dto.DirectSummationLines.Count > 0,
                DirectCostsSummationLines = _dto.DirectSummationLines
                    .Select(CreateProjectSummarySummationLineReportModel)
                    .OrderBy(l => l.LineNumber)
                    .ToList(),
                ShowOverheadCostsFormulas = _reportOptionsVm.ReportOptionsModel.ShowOverheadCostsFormulas,
                HasOverheadCostSummationLines = _dto.OverheadSummationLines.Count > 0,
                OverheadCostsSummationLines = _dto.OverheadSummationLines
                    .Select(CreateProjectSummarySummationLineReportModel)
                    .OrderBy(l => l.LineNumber)
                    .ToList(),
                ShowPostMarginAdjustments = _reportOptionsVm.ReportOptionsModel.ShowPostMarginAdjustments,
                ShowPreMarginAdjustments = _reportOptionsVm.ReportOptionsModel.ShowPreMarginAdjustments,
                ShowRiskAndOpportunities = _reportOptionsVm.ReportOptionsModel.ShowRiskAndOpportunities,
                ShowProvisionalSums = _reportOptionsVm.ReportOptionsModel.ShowProvisionalSums,
                DirectTotal = _dto.ProjectEstimatedCosts.DirectTotal,
                DirectTotalWithoutResourceSell = _dto.ProjectEstimatedCosts.DirectTotalFromResourcesWithoutSellRates,
                DirectTotalWithResourceSell = _dto.ProjectEstimatedCosts.DirectTotalFromResourcesWithSellRates,
                OverheadTotal = _dto.ProjectEstimatedCosts.OverheadTotal,
                OverheadTotalWithoutResourceSell = _dto.ProjectEstimatedCosts.OverheadTotalFromResourcesWithoutSellRates,
                OverheadTotalWithResourceSell = _dto.ProjectEstimatedCosts.OverheadTotalFromResourcesWithSellRates,
                RiskAndOpportunityTotal = _dto.ProjectEstimatedCosts.RiskAndOpportunitiesTotal,
                PremarginAdjustmentTotal = _dto.ProjectEstimatedCosts.PremarginAdjustmentsTotal,
                Total = _dto.ProjectEstimatedCosts.Total,
                TotalWithoutSell = _dto.ProjectEstimatedCosts.TotalWithoutSell,
                TotalWithSell = _dto.ProjectEstimatedCosts.TotalWithSell,
                DirectCostMargin = _dto.ProjectMarginResults.DirectMarginFromResourcesWithoutSellRates,
                OverheadCostMargin = _dto.ProjectMarginResults.OverheadMarginFromResourcesWithoutSellRates,
                RiskAndOpportunityCostMargin = _dto.ProjectMarginResults.RiskAndOpportunitiesMargin,
                PremarginAdjustmentCostMargin = _dto.ProjectMarginResults.PremarginAdjustmentsMargin,
                FixedMargin = _dto.ProjectMarginSettings.FixedMargin,
                ProvisionalSumsMarginPercentage = _dto.ProjectMarginSettings.ProvisionalSumsMarginPercentage,
                ProvisionalSumsMargin = _dto.ProjectMarginResults.ProvisionalSumsMargin,
                MarginTotalFromResourcesWithSellRates = _dto.ProjectMarginResults.MarginTotalFromResourcesWithSellRates.GetValueOrDefault(),
                MarginTotal = _dto.ProjectMarginResults.MarginTotal,
                PostmarginAdjustment = _dto.ProjectMarginResults.PostmarginAdjustment, 
                ProvisionalSums = _dto.ProvisionalSumTotal,
                ProjectTotal = _dto.ProjectMarginResults.ProjectTotal,
                AreSellRatesUsed = _dto.ResourceSellRateMode != CalculateResourceSellRateMode.IgnoreSellRates,
                TypeTotalsDirectCosts = CreateResourceTypeModel(_dto.ResourceTypes, r => r.DirectTotal),
                TypeTotalsDirectCostsWithoutResourceSell = CreateResourceTypeModel(_dto.ResourceTypes, r => r.DirectTotalWithoutResourceSell),
                TypeTotalsDirectCostsWithResourceSell = CreateResourceTypeModel(_dto.ResourceTypes, r => r.DirectTotalWithResourceSell),
                TypeTotalsOverheadCosts = CreateResourceTypeModel(_dto.ResourceTypes, r => r.OverheadTotal),
                TypeTotalsOverheadCostsWithoutResourceSell = CreateResourceTypeModel(_dto.ResourceTypes, r => r.OverheadTotalWithoutResourceSell),
                TypeTotalsOverheadCostsWithResourceSell = CreateResourceTypeModel(_dto.ResourceTypes, r => r.OverheadTotalWithResourceSell),
                TypeTotalsRiskAndOpportuntityCosts = CreateResourceTypeModel(_dto.ResourceTypes, r => r.RiskAndOpportunityTotal),
                TypeTotalsPremarginAdjustmentCosts = CreateResourceTypeModel(_dto.ResourceTypes, r => r.PremarginAdjustmentTotal),
                TypeTotalsSubtotalCosts = CreateResourceTypeModel(_dto.ResourceTypes, r => r.Subtotal),
                TypeTotalsSubtotalCostsWithoutResourceSell = CreateResourceTypeModel(_dto.ResourceTypes, r => r.TotalWithoutSellRates),
                TypeTotalsSubtotalCostsWithResourceSell = CreateResourceTypeModel(_dto.ResourceTypes, r => r.TotalWithSellRates),
                TypeTotalsTotalCosts = CreateResourceTypeModel(_dto.ResourceTypes, r => r.Total),
                TypeTotalsDirectMargin = CreateResourceTypeModel(_dto.ResourceTypes, r => r.DirectCostMarginPercentage),
                TypeTotalsOverheadMargin = CreateResourceTypeModel(_dto.ResourceTypes, r => r.OverheadCostMarginPercentage),
                TypeTotalsRiskAndOpportunityMargin = CreateResourceTypeModel(_dto.ResourceTypes, r => r.RiskOpportunitiesMarginPercentage),
                TypeTotalsPreAdjustmentMargin = CreateResourceTypeModel(_dto.ResourceTypes, r => r.PremarginAdjustmentsMarginPercentage),
                TypeTotalsDirectSpecificMargin = CreateResourceTypeModel(_dto.ResourceTypes, r => r.DirectSpecificMargin),
                TypeTotalsOverheadSpecificMargin = CreateResourceTypeModel(_dto.ResourceTypes, r => r.OverheadSpecificMargin),
                DirectSpecificMarginTotal = _dto.ResourceTypes.Sum(rt => rt.DirectSpecificMargin),
                OverheadSpecificMarginTotal = _dto.ResourceTypes.Sum(rt => rt.OverheadSpecificMargin),
                PostAdjustmentItems = _dto.PostAdjustments
                    .Select(CreateProjectSummaryReportPostAdjustmentItemModel)
                    .ToList(),
                PreAdjustmentItems = _dto.PreAdjustments
                    .Select(CreateProjectSummaryReportPreAdjustmentItemModel)
                    .ToList(),
                RiskAndOpportunityItems = _dto.RiskAndOpportunities
                    .Select(CreateProjectSummaryReportRiskAndOpportunityItemModel)
                    .ToList(),
                ProvisionalSumItems = _dto.ProvisionalSums
                    .Select(CreateProjectSummaryReportProvisionalSumItemModel)
                    .ToList(),
                DirectCostItemCount = _dto.DirectCostItemCount,
                UnfinishedDirectCostItemCount = _dto.UnfinishedDirectCostItemCount,
                OverheadCostItemCount = _dto.OverheadCostItemCount,
                UnfinishedOverheadCostItemCount = _dto.UnfinishedOverheadCostItemCount,
                AllItemsFinished = checked(_dto.UnfinishedDirectCostItemCount + _dto.UnfinishedOverheadCostItemCount) == 0
            };

            model.HasDirectCostSummationLines = _dto.DirectSummationLines.Count > 0;
            model.HasOverheadCostSummationLines = _dto.OverheadSummationLines.Count > 0;
            // ToArray takes a snapshot of the selected unit names, so later changes to the options
            // selection do not alter this model's list.
            model.SelectedUnits = optionsViewModel.UnitsToDisplay.SelectedItemNames.ToArray();
            model.SelectedFactors = optionsViewModel.FactorsToDisplay.GetSelectedItems();
            // Unit totals are produced from resource usage by GetUnitUsageTotals, separately for
            // direct and for overhead usage.
            model.DirectUnitTotals = _dto.DirectResourceUsage.GetUnitUsageTotals();
            model.OverheadUnitTotals = _dto.OverheadResourceUsage.GetUnitUsageTotals();
            model.DirectCarbonFactorTotals = _dto.DirectCarbonFactorTotals;
            model.OverheadCarbonFactorTotals = _dto.OverheadCarbonFactorTotals;
            // Carbon totals and factors pass through from the DTO unchanged.
            model.CarbonFactors = _dto.CarbonFactors;

            // calculate margins after everything else since it depends on other values
            model.Margins = _dto.ProjectMarginSettings.ProjectMargins
                .Where(item => item.Enabled)
                .Select(item =>
                    ProjectSummaryReportMarginModel.Create(
                        item,
                        _dto.ProjectMarginResults.MarginResults.TryGetValue(item.Id, out var value)
                            ? value
                            : decimal.Zero,
                        model.ProjectTotal,
                        model.DirectTotal,
                        model.Total))
                .ToArray();

            return model;
        }

        /// <summary>
        /// Returns inputValue as a fraction of the estimated direct total, not as a percentage: 50
        /// against a direct total of 200 gives 0.25. Returns zero when either the input or the
        /// direct total is zero, which also avoids dividing by zero.
        /// </summary>
        private decimal CalculatePercentageDC(decimal inputValue)
        {
            if (!inputValue.IsZero() && !_dto.ProjectEstimatedCosts.DirectTotal.IsZero())
            {
                return inputValue / _dto.ProjectEstimatedCosts.DirectTotal;
            }
            else
            {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Same rule as CalculatePercentageDC, with ProjectEstimatedCosts.Total as the base; 30
        /// against 600 gives 0.05.
        /// </summary>
        private decimal CalculatePercentageTC(decimal inputValue)
        {
            if (!inputValue.IsZero() && !_dto.ProjectEstimatedCosts.Total.IsZero())
            {
                return inputValue / _dto.ProjectEstimatedCosts.Total;
            }
            else
            {
                return decimal.Zero;
            }
        }
        /// <summary>
        /// Same rule again, but the base comes from the margin results rather than the estimated
        /// costs; 30 against a ProjectTotal of 750 gives 0.04.
        /// </summary>
        private decimal CalculatePercentageCV(decimal inputValue)
        {
            if (!inputValue.IsZero() && !_dto.ProjectMarginResults.ProjectTotal.IsZero())
            {
                return inputValue / _dto.ProjectMarginResults.ProjectTotal;
            }
            else
            {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Builds one report column per call: property picks the figure for each of the five
        /// resource types, and both a null figure and a type absent from resourceTypes give zero.
        /// If several entries share a type, only the first is read. The Averaged flags ignore
        /// property and are false for an absent type; otherwise they copy the first matching
        /// entry's averaged markers. Example: with selector r =&gt; r.DirectTotal, Labour at 120
        /// and Plant at null give LabourTotal 120, PlantTotal 0, and zero for Material, Subcontract
        /// and Other.
        /// </summary>
        private ProjectSummaryReportResourceTypesModel CreateResourceTypeModel(ICollection<ProjectSummaryReportResourceTypeDto> resourceTypes,
            Func<ProjectSummaryReportResourceTypeDto, decimal?> property)
        {
            // Each type is checked with All or Any before First is called, which is why First
            // never throws here on a missing type.
            return new ProjectSummaryReportResourceTypesModel
            {
                LabourTotal = resourceTypes.All(r => r.ResourceType != ResourceType.Labour) ? decimal.Zero : property.Invoke(resourceTypes.First(r => r.ResourceType == ResourceType.Labour)).GetValueOrDefault(),
                MaterialTotal = resourceTypes.All(r => r.ResourceType != ResourceType.Material) ? decimal.Zero : property.Invoke(resourceTypes.First(r => r.ResourceType == ResourceType.Material)).GetValueOrDefault(),
                PlantTotal = resourceTypes.All(r => r.ResourceType != ResourceType.Plant) ? decimal.Zero : property.Invoke(resourceTypes.First(r => r.ResourceType == ResourceType.Plant)).GetValueOrDefault(),
                SubcontractTotal = resourceTypes.All(r => r.ResourceType != ResourceType.Subcontract) ? decimal.Zero : property.Invoke(resourceTypes.First(r => r.ResourceType == ResourceType.Subcontract)).GetValueOrDefault(),
                OtherTotal = resourceTypes.All(r => r.ResourceType != ResourceType.Other) ? decimal.Zero : property.Invoke(resourceTypes.First(r => r.ResourceType == ResourceType.Other)).GetValueOrDefault(),
                AveragedDirectLabour = resourceTypes.Any(r => r.ResourceType == ResourceType.Labour) && resourceTypes.First(r => r.ResourceType == ResourceType.Labour).DirectCostMarginPercentageAveraged,
                AveragedDirectMaterial = resourceTypes.Any(r => r.ResourceType == ResourceType.Material) && resourceTypes.First(r => r.ResourceType == ResourceType.Material).DirectCostMarginPercentageAveraged,
                AveragedDirectPlant = resourceTypes.Any(r => r.ResourceType == ResourceType.Plant) && resourceTypes.First(r => r.ResourceType == ResourceType.Plant).DirectCostMarginPercentageAveraged,
                AveragedDirectSubcontract = resourceTypes.Any(r => r.ResourceType == ResourceType.Subcontract) && resourceTypes.First(r => r.ResourceType == ResourceType.Subcontract).DirectCostMarginPercentageAveraged,
                AveragedDirectOther = resourceTypes.Any(r => r.ResourceType == ResourceType.Other) && resourceTypes.First(r => r.ResourceType == ResourceType.Other).DirectCostMarginPercentageAveraged,
                AveragedOverheadLabour = resourceTypes.Any(r => r.ResourceType == ResourceType.Labour) && resourceTypes.First(r => r.ResourceType == ResourceType.Labour).OverheadCostMarginPercentageAveraged,
                AveragedOverheadMaterial = resourceTypes.Any(r => r.ResourceType == ResourceType.Material) && resourceTypes.First(r => r.ResourceType == ResourceType.Material).OverheadCostMarginPercentageAveraged,
                AveragedOverheadPlant = resourceTypes.Any(r => r.ResourceType == ResourceType.Plant) && resourceTypes.First(r => r.ResourceType == ResourceType.Plant).OverheadCostMarginPercentageAveraged,
                AveragedOverheadSubcontract = resourceTypes.Any(r => r.ResourceType == ResourceType.Subcontract) && resourceTypes.First(r => r.ResourceType == ResourceType.Subcontract).OverheadCostMarginPercentageAveraged,
                AveragedOverheadOther = resourceTypes.Any(r => r.ResourceType == ResourceType.Other) && resourceTypes.First(r => r.ResourceType == ResourceType.Other).OverheadCostMarginPercentageAveraged
            };
        }

        /// <summary>
        /// A zero amount gives zero for all three shares. Any other amount is divided by the direct
        /// total, the estimated total and the project total; a zero base gives a zero share.
        /// </summary>
        public ProjectSummaryReportPostAdjustmentItemModel CreateProjectSummaryReportPostAdjustmentItemModel(
            ProjectSummaryReportPostAdjustmentItemDto itemDto)
        {
            // Computes its shares inline with the same guards as the CalculatePercentage helpers;
            // an amount of 40 with a direct total of 800 gives PercentageDC 0.05.
            return new ProjectSummaryReportPostAdjustmentItemModel
            {
                Name = itemDto.Description,
                Value = itemDto.Amount,
                PercentageDC = itemDto.Amount.IsZero() || _dto.ProjectEstimatedCosts.DirectTotal.IsZero() ? decimal.Zero : itemDto.Amount / _dto.ProjectEstimatedCosts.DirectTotal,
                PercentageTC = itemDto.Amount.IsZero() || _dto.ProjectEstimatedCosts.Total.IsZero() ? decimal.Zero : itemDto.Amount / _dto.ProjectEstimatedCosts.Total,
                PercentageCV = itemDto.Amount.IsZero() || _dto.ProjectMarginResults.ProjectTotal.IsZero() ? decimal.Zero : itemDto.Amount / _dto.ProjectMarginResults.ProjectTotal
            };
        }

        /// <summary>
        /// Value is the sum of the five resource-type amounts, and that same sum feeds all three
        /// shares. For example, 10 + 20 + 0 + 5 + 0 = 35 against a direct total of 700 gives
        /// PercentageDC 0.05.
        /// </summary>
        public ProjectSummaryReportPreAdjustmentItemModel CreateProjectSummaryReportPreAdjustmentItemModel(
            ProjectSummaryReportPreAdjustmentItemDto itemDto)
        {
            var model = new ProjectSummaryReportPreAdjustmentItemModel
            {
                Name = itemDto.Description,
                Value = itemDto.Labour + itemDto.Material + itemDto.Plant + itemDto.Subcontractor + itemDto.Other,
                Labour = itemDto.Labour,
                Material = itemDto.Material,
                Plant = itemDto.Plant,
                Subcontractor = itemDto.Subcontractor,
                Other = itemDto.Other,
                PercentageDC = CalculatePercentageDC(itemDto.Labour + itemDto.Material + itemDto.Plant + itemDto.Subcontractor + itemDto.Other),
                PercentageTC = CalculatePercentageTC(itemDto.Labour + itemDto.Material + itemDto.Plant + itemDto.Subcontractor + itemDto.Other),
                PercentageCV = CalculatePercentageCV(itemDto.Labour + itemDto.Material + itemDto.Plant + itemDto.Subcontractor + itemDto.Other)
            };

            return model;
        }

        /// <summary>
        /// Reports the likely portion of each risk or opportunity rather than its full amount.
        /// </summary>
        public ProjectSummaryReportRiskAndOpportunityItemModel CreateProjectSummaryReportRiskAndOpportunityItemModel(
            ProjectSummaryReportRiskAndOpportunityItemDto itemDto)
        {
            // Each part is scaled by PercentageLikely, read as a value out of 100; a Labour amount
            // of 200 at 25 gives 50.
            var model = new ProjectSummaryReportRiskAndOpportunityItemModel
            {
                Name = itemDto.Description,
                Labour = itemDto.Labour * (itemDto.PercentageLikely / 100),
                Material = itemDto.Material * (itemDto.PercentageLikely / 100),
                Plant = itemDto.Plant * (itemDto.PercentageLikely / 100),
                Subcontractor = itemDto.Subcontractor * (itemDto.PercentageLikely / 100),
                Other = itemDto.Other * (itemDto.PercentageLikely / 100)
            };

            // Value and the shares are set after the initializer because they must be summed from
            // the already scaled parts; summing the DTO's raw parts would give the unweighted
            // amount.
            model.Value = model.Labour + model.Material + model.Plant + model.Subcontractor + model.Other;
            model.PercentageDC = CalculatePercentageDC(model.Value);
            model.PercentageTC = CalculatePercentageTC(model.Value);
            model.PercentageCV = CalculatePercentageCV(model.Value);

            return model;
        }

        /// <summary>
        /// Keeps only the amount and a labelled description; line number 7 with description Fencing
        /// becomes Line Number 7: Fencing.
        /// </summary>
        public ProjectSummaryReportProvisionalSumItemModel CreateProjectSummaryReportProvisionalSumItemModel(
            ProjectSummaryReportProvisionalSumItemDto itemDto)
        {
            var model = new ProjectSummaryReportProvisionalSumItemModel
            {
                Value = itemDto.Amount,
                Description = $"Line Number {itemDto.LineNumber}: {itemDto.Description}"
            };
            
            // The shares use the amount unchanged, so a zero amount or a zero base gives zero.
            model.PercentageDC = CalculatePercentageDC(model.Value);
            model.PercentageTC = CalculatePercentageTC(model.Value);
            model.PercentageCV = CalculatePercentageCV(model.Value);

            return model;
        }

        /// <summary>
        /// Maps one summation line. It is the only item builder that also fills per-type totals,
        /// unit totals and carbon totals.
        /// </summary>
        public ProjectSummarySummationLineReportModel CreateProjectSummarySummationLineReportModel(
            ProjectSummarySummationLineReportDto itemDto)
        {
            // A null or zero EstimatedTotal is reported as zero, so the shares below always have a
            // value to divide.
            var model = new ProjectSummarySummationLineReportModel
            {
                LineNumber = itemDto.LineNumber,
                Description = itemDto.Description,
                Total = itemDto.EstimatedTotal.IsNullOrZero() ? decimal.Zero : itemDto.EstimatedTotal.Value,
                ReferencedLineNumbers = GenerateReferencedLineNumberDisplay(itemDto.ReferencedLineNumbers)
            };
            
            // Each share is guarded on its own denominator, so a project with a zero direct total
            // still gets shares of the total cost and of the project value. The other item
            // builders guard on the numerator as well.
            model.PercentageDC = _dto.ProjectEstimatedCosts.DirectTotal.IsZero() ? decimal.Zero : model.Total / _dto.ProjectEstimatedCosts.DirectTotal;
            model.PercentageTC = _dto.ProjectEstimatedCosts.Total.IsZero() ? decimal.Zero : model.Total / _dto.ProjectEstimatedCosts.Total;
            model.PercentageCV = _dto.ProjectMarginResults.ProjectTotal.IsZero() ? decimal.Zero : model.Total / _dto.ProjectMarginResults.ProjectTotal;
            
            // Unit and carbon totals are assigned straight from the DTO without filtering.
            model.UnitTotals = itemDto.UnitTotals;
            model.CarbonFactorTotals = itemDto.CarbonFactorTotals;

            // A type missing from the dictionary and a type mapped to null both give zero, so a
            // line holding only Labour 90 gets LabourTotal 90 and zero for the other four types.
            decimal getValue(IDictionary<ResourceType, decimal?> d, ResourceType t) => (d.ContainsKey(t) ? d[t] : 0).GetValueOrDefault();

            // Unlike CreateResourceTypeModel, this reads the per-line dictionary and does not set
            // the Averaged flags.
            model.TypeTotals = new ProjectSummaryReportResourceTypesModel
            {
                LabourTotal = getValue(itemDto.ResourceTypeTotals, ResourceType.Labour),
                MaterialTotal = getValue(itemDto.ResourceTypeTotals, ResourceType.Material),
                PlantTotal = getValue(itemDto.ResourceTypeTotals, ResourceType.Plant),
                SubcontractTotal = getValue(itemDto.ResourceTypeTotals, ResourceType.Subcontract),
                OtherTotal = getValue(itemDto.ResourceTypeTotals, ResourceType.Other)
            };

            return model;
        }

        /// <summary>
        /// Renders referenced ranges as Start:End pairs joined by a comma and a space; ranges 1 to
        /// 3 and 5 to 5 give 1:3, 5:5. A null or empty collection gives an empty string.
        /// </summary>
        private static string GenerateReferencedLineNumberDisplay(ICollection<Range<int>> referencedLineNumbers)
        {
            if (referencedLineNumbers == null)
            {
                return string.Empty;
            }

            // The separator depends on whether the text built so far is blank, so the first range
            // gets no leading comma.
            return referencedLineNumbers.Aggregate(string.Empty,
                (current, range) =>
                    current + (string.IsNullOrWhiteSpace(current) ? "" : ", ") + range.Start + ":" + range.End);
        }
    }
}
