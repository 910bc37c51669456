/*
 * Carries a project's cost summary for the API: totals split by resource type, a set of margin,
 * contract and tax figures, and a list of named project margins. ProjectSummaryResponseModel ties
 * the summary to a project id, and ProjectSummaryInformationModel holds the figures.
 * ProjectSummaryResourceTypeValues splits one figure into labour, material, plant, subcontract,
 * other and total. ProjectSummaryMarginModel.Create builds one named margin from a margin
 * definition and its calculated results. Every numeric property stores its value unchanged and
 * applies Trunc only on read; nullable ones read null when unset rather than zero.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    /// <summary>
    /// Implementing IHaveAName through Name lets code written against that interface read the
    /// margin's name.
    /// </summary>
    public sealed class ProjectSummaryMarginModel : IHaveAName
    {
        private decimal _total;

        public string Name { get; set; }

        public decimal Total
        {
            // Trunc runs on each read and never changes _total, so repeated reads agree and the
            // exact figure stays stored.
            get => _total.Trunc();
            set => _total = value;
        }

        /// <summary>
        /// Both arguments must be non-null. The margin supplies the display name, and its Id
        /// selects which margin total CalculateTotalMargin returns from the results. The result is
        /// stored as calculated and truncated only when Total is read.
        /// </summary>
        public static ProjectSummaryMarginModel Create(IProjectMargin margin, ProjectMarginResults marginResults)
        {
            return new ProjectSummaryMarginModel
            {
                Name = margin.Name,
                Total = marginResults.CalculateTotalMargin(margin.Id),
            };
        }
    }

    public class ProjectSummaryResponseModel : EntityResponseModel
    {
        /// <summary>
        /// No fallback, so this reads null until assigned.
        /// </summary>
        public ProjectSummaryInformationModel ProjectSummaryInformation { get; set; }
    }

    public class ProjectSummaryInformationModel
    {
        /// <summary>
        /// Each backing field pairs with one property below. The plain decimal fields read 0 when
        /// never set. The three nullable ones, all named FromResourcesWithSellRates, read null when
        /// never set.
        /// </summary>
        private decimal _marginTotal;
        private decimal? _marginTotalFromResourcesWithSellRates;
        private decimal _basicContractValue;
        private decimal _taxAmount;
        private decimal _projectTotal;
        private decimal _projectTotalWithTax;
        private decimal _fixedMargin;
        /// <summary>
        /// The field names here are singular while the properties are plural
        /// (ProvisionalSumsMargin, PremarginAdjustmentsMargin). PostmarginAdjustment reads
        /// _postmarginAdjustmentMargin even though the property lacks the Margin suffix.
        /// </summary>
        private decimal _provisionalSumMargin;
        private decimal _riskAndOpportunitiesMargin;
        private decimal _premarginAdjustmentMargin;
        private decimal _postmarginAdjustmentMargin;
        private decimal _overallMargin;
        private decimal _corporateMargin;
        private decimal _directSpecificMargin;
        private decimal? _directMarginFromResourcesWithSellRates;
        private decimal _directMarginFromResourcesWithoutSellRates;

        private decimal? _overheadMarginFromResourcesWithSellRates;

        private decimal _overheadMarginFromResourcesWithoutSellRates;

        private decimal _overheadSpecificMargin;

        /// <summary>
        /// Each breakdown is a separate object with no fallback, so any of them reads null until
        /// assigned.
        /// </summary>
        public ProjectSummaryResourceTypeValues DirectTotalWithoutSellRates { get; set; }
        public ProjectSummaryResourceTypeValues DirectTotalWithSellRates { get; set; }
        public ProjectSummaryResourceTypeValues DirectTotal { get; set; }
        public ProjectSummaryResourceTypeValues DirectTotalIncludingEscalation { get; set; }
        public ProjectSummaryResourceTypeValues OverheadTotalWithoutSellRates { get; set; }
        public ProjectSummaryResourceTypeValues OverheadTotalWithSellRates { get; set; }
        public ProjectSummaryResourceTypeValues OverheadTotal { get; set; }
        public ProjectSummaryResourceTypeValues OverheadTotalIncludingEscalation { get; set; }
        public ProjectSummaryResourceTypeValues DirectEscalation { get; set; }
        public ProjectSummaryResourceTypeValues OverheadEscalation { get; set; }
        public ProjectSummaryResourceTypeValues Escalation { get; set; }
        public ProjectSummaryResourceTypeValues RiskAndOpportunities { get; set; }
        public ProjectSummaryResourceTypeValues PremarginAdjustments { get; set; }
        public ProjectSummaryResourceTypeValues EstimatedSubtotal { get; set; }
        public ProjectSummaryResourceTypeValues EstimatedTotal { get; set; }
        public ProjectSummaryResourceTypeValues EstimatedTotalWithSell { get; set; }
        public ProjectSummaryResourceTypeValues EstimatedTotalWithoutSell { get; set; }
        public ProjectSummaryResourceTypeValues EstimatedTotalIncludingEscalation { get; set; }

        public decimal MarginTotal
        {
            get => _marginTotal.Trunc();
            set => _marginTotal = value;
        }


        /// <summary>
        /// The ?. keeps an unset figure null through Trunc, whereas the plain decimal margins such
        /// as MarginTotal read 0 in the same case.
        /// </summary>
        public decimal? MarginTotalFromResourcesWithSellRates
        {
            get => _marginTotalFromResourcesWithSellRates?.Trunc();
            set => _marginTotalFromResourcesWithSellRates = value;
        }

        public decimal BasicContractValue
        {
            get => _basicContractValue.Trunc();
            set => _basicContractValue = value;
        }

        public decimal TaxAmount
        {
            get => _taxAmount.Trunc();
            set => _taxAmount = value;
        }

        public decimal ProjectTotal
        {
            get => _projectTotal.Trunc();
            set => _projectTotal = value;
        }

        public decimal ProjectTotalWithTax
        {
            get => _projectTotalWithTax.Trunc();
            set => _projectTotalWithTax = value;
        }

        public decimal FixedMargin
        {
            get => _fixedMargin.Trunc();
            set => _fixedMargin = value;
        }

        public decimal ProvisionalSumsMargin
        {
            get => _provisionalSumMargin.Trunc();
            set => _provisionalSumMargin = value;
        }

        public decimal RiskAndOpportunitiesMargin
        {
            get => _riskAndOpportunitiesMargin.Trunc();
            set => _riskAndOpportunitiesMargin = value;
        }

        public decimal PremarginAdjustmentsMargin
        {
            get => _premarginAdjustmentMargin.Trunc();
            set => _premarginAdjustmentMargin = value;
        }

        /// <summary>
        /// Property and field names differ here, so search by the field when tracing where this
        /// value is set.
        /// </summary>
        public decimal PostmarginAdjustment
        {
            get => _postmarginAdjustmentMargin.Trunc();
            set => _postmarginAdjustmentMargin = value;
        }

        public decimal OverallMargin
        {
            get => _overallMargin.Trunc();
            set => _overallMargin = value;
        }

        public decimal CorporateMargin
        {
            get => _corporateMargin.Trunc();
            set => _corporateMargin = value;
        }

        public decimal DirectSpecificMargin
        {
            get => _directSpecificMargin.Trunc();
            set => _directSpecificMargin = value;
        }

        /// <summary>
        /// Nullable like MarginTotalFromResourcesWithSellRates, while the matching WithoutSellRates
        /// figure is a plain decimal that reads 0 when unset.
        /// </summary>
        public decimal? DirectMarginFromResourcesWithSellRates
        {
            get => _directMarginFromResourcesWithSellRates?.Trunc();
            set => _directMarginFromResourcesWithSellRates = value;
        }

        public decimal DirectMarginFromResourcesWithoutSellRates
        {
            get => _directMarginFromResourcesWithoutSellRates.Trunc();
            set => _directMarginFromResourcesWithoutSellRates = value;
        }

        public decimal? OverheadMarginFromResourcesWithSellRates
        {
            get => _overheadMarginFromResourcesWithSellRates?.Trunc();
            set => _overheadMarginFromResourcesWithSellRates = value;
        }

        public decimal OverheadMarginFromResourcesWithoutSellRates
        {
            get => _overheadMarginFromResourcesWithoutSellRates.Trunc();
            set => _overheadMarginFromResourcesWithoutSellRates = value;
        }

        public decimal OverheadSpecificMargin
        {
            get => _overheadSpecificMargin.Trunc();
            set => _overheadSpecificMargin = value;
        }

        /// <summary>
        /// No fallback array, so this reads null until set, unlike the list wrappers in the other
        /// response models.
        /// </summary>
        public ProjectSummaryMarginModel[] ProjectMargins { get; set; }
    }


    /// <summary>
    /// Each component and Total are stored separately, and nothing here sums them. Total therefore
    /// holds whatever was assigned and is not checked against the components.
    /// </summary>
    public class ProjectSummaryResourceTypeValues
    {
        private decimal? _labour;
        private decimal? _material;
        private decimal? _plant;
        private decimal? _subcontract;
        private decimal? _other;
        private decimal? _total;

        public decimal? Labour
        {
            // The ?. keeps an unset component null instead of reading 0.
            get => _labour?.Trunc();
            set => _labour = value;
        }

        public decimal? Material
        {
            get => _material?.Trunc();
            set => _material = value;
        }

        public decimal? Plant
        {
            get => _plant?.Trunc();
            set => _plant = value;
        }

        public decimal? Subcontract
        {
            get => _subcontract?.Trunc();
            set => _subcontract = value;
        }

        public decimal? Other
        {
            get => _other?.Trunc();
            set => _other = value;
        }

        public decimal? Total
        {
            get => _total?.Trunc();
            set => _total = value;
        }
    }

}
