/*
 * Exposes a properties pane view model and raises property changes that bindings to it can
 * observe.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane
{
    public interface ISupportPropertiesPane : INotifyPropertyChanged
    {
        IPropertiesPaneViewModel PropertiesViewModel { get; }
    }
}
