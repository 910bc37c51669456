using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// One tickable entry of a selection list (a unit, a user column, a carbon factor, a metric):
    /// its id, its name and whether it is ticked. Units are known by name only, so their Id stays
    /// empty.
    /// </summary>
    public class ItemSelectionModel : PropertyChangedBaseEx, IHaveIdAndName
    {
        private bool _isSelected;
        private bool _isEnabled = true;

        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                NotifyOfPropertyChange(nameof(IsSelected));
            }
        }

        /// <summary>
        /// A disabled entry is shown but cannot be ticked or unticked by the user.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                NotifyOfPropertyChange(nameof(IsEnabled));
            }
        }
    }
}
