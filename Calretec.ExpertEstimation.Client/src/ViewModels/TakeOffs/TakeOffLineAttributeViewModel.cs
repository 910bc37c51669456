/*
 * Provides an attribute view model built from a TakeOffLineAttributeDto. Each property raises a
 * change notification only when its value actually changes, and the clipboard context copies its
 * Id, Name and Value.
 */
using System;
using Calretec.ExpertEstimation.Dtos.TakeOffs;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;

public class TakeOffLineAttributeViewModel : ClientInfrastructure.PropertyChangedBaseEx, ITakeOffAttributeViewModel
{
    private Guid _id;
    private string _name;
    private decimal? _value;

    /// <summary>
    /// The constructor assigns through the setters, so any non-default value raises a notification
    /// during construction, starting with Value.
    /// </summary>
    public TakeOffLineAttributeViewModel(TakeOffLineAttributeDto takeOffLineAttributeDto)
    {
        Value = takeOffLineAttributeDto.Value;
        Id = takeOffLineAttributeDto.Id;
        Name = takeOffLineAttributeDto.Name;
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
            // The name comparison is ordinal and case-sensitive, so a change of letter case alone
            // counts as a change.
            if (string.Equals(_name, value, StringComparison.Ordinal))
            {
                return;
            }

            _name = value;
            NotifyOfPropertyChange();
        }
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

            _value = value;
            NotifyOfPropertyChange();
        }
    }
}
