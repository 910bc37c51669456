using System;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules
{
    /// <summary>
    /// One row of a cost schedule properties pane: a user column (Name is its header as the
    /// properties pane shows it) and the value the selected items hold in it (null when they hold
    /// different values). A value typed in is handed to the pane to save.
    /// </summary>
    public class UserColumnValueViewModel : PropertyChangedBaseEx
    {
        private readonly Action<Guid, string> _saveValue;
        private string _value;

        public UserColumnValueViewModel(Guid columnId, string name, string value, Action<Guid, string> saveValue)
        {
            ColumnId = columnId;
            Name = name;
            _value = value;
            _saveValue = saveValue;
        }

        public Guid ColumnId { get; }

        public string Name { get; }

        public string Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;
                NotifyOfPropertyChange(nameof(Value));
                _saveValue?.Invoke(ColumnId, value);
            }
        }
    }
}
