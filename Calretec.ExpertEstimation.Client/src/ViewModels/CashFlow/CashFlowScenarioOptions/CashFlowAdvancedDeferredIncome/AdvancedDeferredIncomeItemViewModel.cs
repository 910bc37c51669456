/*
 * Holds the editable state of one dated advanced deferred income entry and links it to the owning
 * ScenarioAdvancedDeferredIncomeOptionsViewModel, which holds the list of entries and runs the
 * calculation. Changing Date, Value or PercentageOfContractValue raises a change notice and calls
 * the owner's Calculate. The owner sends results back through UpdateFromCalculationModel, which
 * also fills CumulativeValue. CalculationMethod only switches which of Value and
 * PercentageOfContractValue the view may edit, and ValidateDate keeps each entry's date distinct
 * among the owner's entries.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowAdvancedDeferredIncome
{
    public class AdvancedDeferredIncomeItemViewModel : PropertyChangedBaseEx
    {
        /// <summary>
        /// Owner of this entry. It must be set before any setter that calls Calculate runs, which
        /// is why both constructors assign it first.
        /// </summary>
        private readonly ScenarioAdvancedDeferredIncomeOptionsViewModel _optionsViewModel;
        private DateTime _date;
        private decimal? _value;
        private decimal? _percentageOfContractValue;
        private AdvancedDeferredIncomeCalculationMethodEnum _calculationMethod;
        private Guid _id;
        private string _description;
        private decimal? _cumulativeValue;

        /// <summary>
        /// Rebuilds an entry from a stored model. The assignments go through the setters, so Date,
        /// Value or PercentageOfContractValue that differs from its default calls Calculate on the
        /// owner during construction.
        /// </summary>
        public AdvancedDeferredIncomeItemViewModel(ScenarioAdvancedDeferredIncomeOptionsViewModel optionsViewModel,
            AdvancedDeferredIncomeItemModel model)
        {
            _optionsViewModel = optionsViewModel;
            Id = model.Id;
            Date = model.Date;
            Description = model.Description;
            Value = model.Value;
            CalculationMethod = model.CalculationMethod;
            PercentageOfContractValue = model.PercentageOfContractValue;
        }

        /// <summary>
        /// Creates a new entry with a fresh Id on the given date. The method is written straight to
        /// the field, so no notice is raised, and it starts as Value: CanEditValue is true and
        /// CanEditPercentageOfContractValue is false.
        /// </summary>
        public AdvancedDeferredIncomeItemViewModel(ScenarioAdvancedDeferredIncomeOptionsViewModel optionsViewModel,
            DateTime date)
        {
            _optionsViewModel = optionsViewModel;
            Id = Guid.NewGuid();
            Date = date;
            _calculationMethod = AdvancedDeferredIncomeCalculationMethodEnum.Value;
        }

        public Guid Id
        {
            get => _id;
            set
            {
                if (Equals(_id, value))
                {
                    return;
                }

                _id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }

        /// <summary>
        /// ValidateDate fails when another entry of the owner already uses an equal date.
        /// </summary>
        [CustomValidation(typeof(AdvancedDeferredIncomeItemViewModel), nameof(ValidateDate))]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (Equals(_date, value))
                {
                    return;
                }

                if (value.Equals(_date))
                {
                    return;
                }
                _date = value;
                NotifyOfPropertyChange(() => Date);
                NotifyOfPropertyChange(() => Date);
                _optionsViewModel.Calculate();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }

                _description = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public decimal? Value
        {
            get { return _value; }
            // Nullable.Equals treats two nulls as equal and a null against a number as different.
            // Clearing a value to null therefore counts as a change and calls Calculate.
            set
            {
                if (Nullable.Equals(_value, value))
                {
                    return;
                }

                if (value == _value)
                {
                    return;
                }
                _value = value;
                NotifyOfPropertyChange(() => Value);
                _optionsViewModel.Calculate();
            }
        }

        public decimal? PercentageOfContractValue
        {
            get { return _percentageOfContractValue; }
            set
            {
                if (Nullable.Equals(_percentageOfContractValue, value))
                {
                    return;
                }

                if (value == _percentageOfContractValue)
                {
                    return;
                }
                _percentageOfContractValue = value;
                NotifyOfPropertyChange(() => PercentageOfContractValue);
                _optionsViewModel.Calculate();
            }
        }

        /// <summary>
        /// Depends only on the method. The CalculationMethod setter raises notices for both flags,
        /// so editability in the view follows the method.
        /// </summary>
        public bool CanEditValue => _calculationMethod == AdvancedDeferredIncomeCalculationMethodEnum.Value;

        public bool CanEditPercentageOfContractValue =>
            _calculationMethod == AdvancedDeferredIncomeCalculationMethodEnum.PercentageOfContractValue;
        
        public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod
        {
            get => _calculationMethod;
            set
            {
                if (_calculationMethod == value)
                {
                    return;
                }

                // Only notices are raised here. The owner is not asked to recalculate when the
                // method changes.
                _calculationMethod = value;
                NotifyOfPropertyChange(() => CanEditValue);
                NotifyOfPropertyChange(() => CanEditPercentageOfContractValue);
                NotifyOfPropertyChange(() => CalculationMethod);
                NotifyOfPropertyChange(() => CanEditValue);
                NotifyOfPropertyChange(() => CanEditPercentageOfContractValue);
            }
        }

        /// <summary>
        /// Filled from calculation results. A change notifies the view but does not call Calculate.
        /// </summary>
        public decimal? CumulativeValue
        {
            get => _cumulativeValue;
            set
            {
                if (Nullable.Equals(_cumulativeValue, value))
                {
                    return;
                }

                _cumulativeValue = value;
                NotifyOfPropertyChange(() => CumulativeValue);
            }
        }

        private void UpdateCumulativeValues()
        {
            _optionsViewModel.Calculate();
        }

        /// <summary>
        /// Runs against the entry being validated (context.ObjectInstance). ReferenceEquals skips
        /// that entry itself, so only another entry with an equal DateTime fails. DateTime equality
        /// compares ticks, so the same day with a different time of day counts as a different date.
        /// </summary>
        public static ValidationResult ValidateDate(DateTime date, ValidationContext context)
        {
            var model = (AdvancedDeferredIncomeItemViewModel)context.ObjectInstance;

            if (model._optionsViewModel.AdvancedDeferredIncome.Any(adc => 
                                                                       adc.Date == date
                                                                       && !ReferenceEquals(adc, model)))
            {
                return new ValidationResult("Date is already defined");
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Copies calculated figures back. Value and PercentageOfContractValue go through their
        /// setters, so a figure that differs from the current one calls Calculate on the owner
        /// again, while an equal figure returns early. CumulativeValue only raises a notice.
        /// </summary>
        public void UpdateFromCalculationModel(IAdvancedDeferredIncomeCalculationModel model)
        {
            Value = model.Value;           
            PercentageOfContractValue = model.PercentageOfContractValue;
            CumulativeValue = model.CumulativeValue;
        }
    }
}
