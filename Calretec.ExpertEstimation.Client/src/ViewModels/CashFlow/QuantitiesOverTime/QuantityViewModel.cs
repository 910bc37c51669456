/*
 * Holds one cell of a quantity-over-time grid: a nullable decimal value and a working-day flag,
 * each of which raises a property-change notification only when the assigned value really differs.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    public class QuantityViewModel : PropertyChangedBaseEx
    {
        private decimal? _value;

        public QuantityViewModel() { }

        public decimal? Value
        {
            get => _value;
            set
            {
                // Static Equals compares the boxed values, so assigning an equal amount, or null
                // over null, returns early and no change notification is sent.
                if (Equals(_value, value)) return;

                _value = value;
                NotifyOfPropertyChange(nameof(Value));
            }
        }

        private bool _isWorkingDay;

        public bool IsWorkingDay
        {
            get => _isWorkingDay;
            set
            {
                if (Equals(_isWorkingDay, value)) return;

                _isWorkingDay = value;
                NotifyOfPropertyChange(nameof(IsWorkingDay));
            }
        }
    }
}
