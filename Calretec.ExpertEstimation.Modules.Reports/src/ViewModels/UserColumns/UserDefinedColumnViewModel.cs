/*
 * Bindable pair of an id and a name. Each setter raises a change notification only when the value
 * actually differs, comparing Guids by value and strings by content, so setting the same value
 * again stays silent.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns
{
    public class UserDefinedColumnViewModel : PropertyChangedBaseEx
    {
        private Guid _id;
        private string _name;
        
        public Guid Id
        {
            get => _id;
            set
            {
                if (_id.Equals(value))
                    return;
                _id = value;
                NotifyOfPropertyChange(nameof(Id));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                    return;
                _name = value;
                NotifyOfPropertyChange(nameof(Name));
            }
        }
    }

}
