/*
 * Provides an attribute view model whose Value setter reports each change to a callback with the
 * id, the new value and the previous value. RefreshValue changes the value and notifies bindings
 * without calling that callback.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;

public class TakeOffLineAttributePropertyViewModel : ClientInfrastructure.PropertyChangedBaseEx, ITakeOffAttributeViewModel
{
    private readonly Action<Guid, decimal?, decimal?> _update;
    private Guid _id;
    private string _name;
    private decimal? _value;

    /// <summary>
    /// The constructor sets only the value, without a callback; Id stays empty and Name stays null
    /// until they are assigned.
    /// </summary>
    public TakeOffLineAttributePropertyViewModel(Action<Guid, decimal?, decimal?> update, decimal? value)
    {
        _update = update;
        _value = value;
    }

    public decimal? Value
    {
        get => _value;
        set
        {
            if (Nullable.Equals(_value, value))
            {
                return;
            }

            // The old value is captured before it is overwritten, and the notification is raised
            // before the callback. For example, changing 5 to 7 calls update(Id, 7, 5).
            var originalValue = _value;
            if (_value != value)
            {
                _value = value;
                NotifyOfPropertyChange();
                _update(Id, _value, originalValue);
            }
        }
    }

    /// <summary>
    /// Notifies even when the value is unchanged and never calls _update, so values pushed in from
    /// elsewhere are not echoed back.
    /// </summary>
    public void RefreshValue(decimal? value)
    {
        _value = value;
        NotifyOfPropertyChange(nameof(Value));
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
            NotifyOfPropertyChange();
        }
    }

    public string Name
    {
        get => _name;
        set
        {
            if (string.Equals(_name, value, StringComparison.Ordinal))
            {
                return;
            }

            _name = value;
            NotifyOfPropertyChange();
        }
    }
}
