/*
 * Wraps one direct cost schedule item as a selectable row for a new subcontractor comparison,
 * deciding once, in the constructor, whether it may be chosen. Info holds the first reason that
 * rules the item out, and IsEligible is just the absence of such a reason; Selected then refuses
 * to turn on for rows that aren't eligible. The other read-only properties pass the model's fields
 * through for display.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CreateSubcontractorComparison
{
    /// <summary>
    /// A direct cost schedule item offered for a new subcontractor comparison. Items that already
    /// belong to a comparison, summation items and items without a quantity can't be selected;
    /// Info says why.
    /// </summary>
    public class CreateSubcontractorComparisonItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        private bool _selected;

        public CreateSubcontractorComparisonItemViewModel(DirectCostScheduleItemDataModel model, string comparisonName)
        {
            Model = model;
            // The checks run in order and only the first match sets Info, so an item that is both
            // in a comparison and a summation item shows "In comparison '...'".
            if (comparisonName != null)
            {
                Info = $"In comparison '{comparisonName}'";
            }
            else if (model.IsSummationFormula)
            {
                Info = "Summation item";
            }
            else if (!model.Quantity.HasValue)
            {
                Info = "No quantity";
            }

            // Eligibility rests on Info alone, so any new exclusion must set Info to keep the row
            // unselectable.
            IsEligible = Info == null;
        }

        public DirectCostScheduleItemDataModel Model { get; }

        public Guid Id => Model.Id;

        public string Info { get; }

        public bool IsEligible { get; }

        public bool Selected
        {
            get => _selected;
            set
            {
                // Setting true on an ineligible row is ignored without raising a change, while
                // clearing a selection is never blocked.
                if (_selected == value || (value && !IsEligible))
                {
                    return;
                }

                _selected = value;
                NotifyOfPropertyChange(nameof(Selected));
            }
        }

        public int LineNumber => Model.LineNumber;

        public string ItemNumber => Model.ItemNumber;

        public string Description => Model.Description;

        public decimal? Quantity => Model.Quantity;

        public string Unit => Model.Unit;
    }
}
