// Stands in for Caliburn.Micro's INotifyPropertyChangedEx: property change notification that can be
// switched off and refreshed as a whole.
using System.ComponentModel;

namespace Caliburn.Micro
{
    public interface INotifyPropertyChangedEx : INotifyPropertyChanged
    {
        bool IsNotifying { get; set; }

        void NotifyOfPropertyChange(string propertyName);

        void Refresh();
    }
}
