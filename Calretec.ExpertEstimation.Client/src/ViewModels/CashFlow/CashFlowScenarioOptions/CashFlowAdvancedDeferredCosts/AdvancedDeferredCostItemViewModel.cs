/*
 * Holds one advanced or deferred cost entry for editing and keeps the list's running totals in
 * step with it. The constructors fill the backing fields directly, so building an item never
 * triggers a recalculation. After that, each real change to Date or Value raises its own
 * notification and then asks the owning options view model to recompute. The new total comes back
 * into this item only through UpdateFromCalculationModel.
 */
using System;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowAdvancedDeferredCosts
{
    /// <summary>
    /// One advanced or deferred cost entry of a scenario's options. Changing its date or value
    /// recalculates the cumulative values of the whole list.
    /// </summary>
    public class AdvancedDeferredCostItemViewModel : PropertyChangedBaseEx
    {
        private readonly ScenarioAdvancedDeferredCostsOptionsViewModel _optionsViewModel;
        private DateTime _date;
        private decimal? _value;
        private decimal? _cumulativeValue;

        public AdvancedDeferredCostItemViewModel(ScenarioAdvancedDeferredCostsOptionsViewModel optionsViewModel,
            AdvancedDeferredCostsDto model)
        {
            // The owning options view model is kept so that every later edit can ask it for a
            // recalculation; both constructors store it.
            _optionsViewModel = optionsViewModel;
            Id = model.Id;
            _date = model.Date;
            Description = model.Description;
            _value = model.Value;
        }

        /// <summary>
        /// A new entry gets a fresh Id and no value.
        /// </summary>
        public AdvancedDeferredCostItemViewModel(ScenarioAdvancedDeferredCostsOptionsViewModel optionsViewModel,
            DateTime date)
        {
            _optionsViewModel = optionsViewModel;
            Id = Guid.NewGuid();
            _date = date;
        }

        public Guid Id { get; }

        public DateTime Date
        {
            get => _date;
            set
            {
                // An unchanged date returns early, so rebinding the same value neither notifies
                // nor recalculates the whole list.
                if (_date == value)
                {
                    return;
                }

                _date = value;
                NotifyOfPropertyChange();
                _optionsViewModel.UpdateCumulativeValues();
            }
        }

        /// <summary>
        /// Description is a plain property: changing it raises no notification and no
        /// recalculation.
        /// </summary>
        public string Description { get; set; }

        public decimal? Value
        {
            get => _value;
            set
            {
                // Nullable.Equals treats two nulls as equal but null and 0 as different, so
                // clearing a 0 still recalculates.
                if (Nullable.Equals(_value, value))
                {
                    return;
                }

                _value = value;
                NotifyOfPropertyChange();
                _optionsViewModel.UpdateCumulativeValues();
            }
        }

        public decimal? CumulativeValue
        {
            get => _cumulativeValue;
            // Only UpdateFromCalculationModel sets it, so it stays null until the first
            // recalculation reaches this item.
            private set
            {
                if (Nullable.Equals(_cumulativeValue, value))
                {
                    return;
                }

                _cumulativeValue = value;
                NotifyOfPropertyChange();
            }
        }

        public void UpdateFromCalculationModel(IAdvancedDeferredCostCalculationModel model)
        {
            CumulativeValue = model.CumulativeValue;
        }
    }
}
