/*
 * A read-only row that passes each property through to the SubcontractorDataModel given at
 * construction. Values change only when a new row is built from a new model, and the shown members
 * raise no change notifications of their own.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails
{
    /// <summary>
    /// One subcontractor of a comparison as a row of the comparison details grid. The *_Summary
    /// properties name the grid's custom total summaries; the view adds up the matching values.
    /// </summary>
    public class ComparisonDetailsItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public ComparisonDetailsItemViewModel(SubcontractorDataModel model)
        {
            Model = model;
        }

        public SubcontractorDataModel Model { get; }

        /// <summary>
        /// Satisfies IIdentifiable. ComparisonDetailsViewModel matches this id to restore the
        /// selected row after each rebuild.
        /// </summary>
        public Guid Id => Model.Id;

        public bool IsSelectedSubcontractor => Model.IsSelectedSubcontractor;

        public int? Rank => Model.Rank;

        public string Name => Model.Name;

        public string Notes => Model.Notes;

        public decimal Factor => Model.Factor;

        public decimal? ProportionedIndependentCostEstimateValue => Model.ProportionedIndependentCostEstimateValue;

        public decimal? PercentDifference => Model.PercentDifference;

        public string Status => Model.Status;

        public bool Excluded => Model.IsExcluded;

        public decimal? ConfirmedValue => Model.ConfirmedTotal;

        public decimal? UnpluggedValue => Model.UnpluggedTotal;

        public decimal? PluggedValue => Model.PluggedTotal;

        /// <summary>
        /// A null quoted total reads as 0, so it adds nothing to the column's sum rather than
        /// leaving a blank. Example: totals 100, null and 50 sum to 150.
        /// </summary>
        public decimal TotalQuotedValue => Model.QuotedTotal ?? 0m;

        /// <summary>
        /// A null self-performing total also reads as 0, unlike IndependentCostEstimateValue, which
        /// stays nullable.
        /// </summary>
        public decimal TotalSelfPerformedValue => Model.SelfPerformingTotal ?? 0m;

        public decimal? IndependentCostEstimateValue => Model.IndependentCostEstimateTotal;

        public decimal TotalSubcontractorValue => Model.Total;

        /// <summary>
        /// The _Summary members return exactly the same values as their unsuffixed counterparts.
        /// </summary>
        public decimal TotalQuotedValue_Summary => TotalQuotedValue;

        public decimal TotalSelfPerformedValue_Summary => TotalSelfPerformedValue;

        public decimal? IndependentCostEstimateValue_Summary => IndependentCostEstimateValue;

        public decimal TotalSubcontractorValue_Summary => TotalSubcontractorValue;
    }
}
