/*
 * Wraps one subcontractor comparison data model as a grid row. Every property reads straight
 * through to the wrapped model each time it is read, so the row always shows the model's current
 * values. The row itself raises no change notifications.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.Comparisons
{
    /// <summary>
    /// One subcontractor comparison as a row of the comparisons grid.
    /// </summary>
    public class ComparisonsItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public ComparisonsItemViewModel(SubcontractorComparisonDataModel model)
        {
            Model = model;
        }

        public SubcontractorComparisonDataModel Model { get; }

        public Guid Id => Model.Id;

        public bool IsLocked => Model.IsLocked;

        public string Name => Model.Name;

        public string Description => Model.Description;

        /// <summary>
        /// The item and subcontractor counts are taken from the model's collections on each read
        /// rather than stored.
        /// </summary>
        public int NoOfItems => Model.Items.Count;

        public int NoOfSubcontractors => Model.Subcontractors.Count;

        public string SelectedSubcontractorName => Model.SelectedSubcontractorName;

        /// <summary>
        /// The quoted, self-performed and independent estimate totals are nullable, so their grid
        /// columns can be empty. The subcontractor total and the confirmed, unplugged and plugged
        /// values below always hold a number.
        /// </summary>
        public decimal? QuotedValue => Model.QuotedTotal;

        public decimal? SelfPerformedValue => Model.SelfPerformingTotal;

        public decimal? IndependentCostEstimateValue => Model.IndependentCostEstimateTotal;

        public decimal SubcontractorValue => Model.Total;

        public int Rank => Model.Rank;

        public decimal PercentDifference => Model.PercentDifference;

        public string Status => Model.Status;

        public decimal ConfirmedValue => Model.ConfirmedValue;

        public decimal UnpluggedValue => Model.UnpluggedValue;

        public decimal PluggedValue => Model.PluggedValue;
    }
}
