/*
 * A DevExpress ribbon edit item that runs its bound Command, with a null parameter, each time its
 * edit value changes. The constructor attaches that handler and CleanUp detaches it.
 */
using DevExpress.Xpf.Bars;
using System.ComponentModel;
using System.Windows;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.UIExtensions
{
    public class BarEditItemEx : BarEditItem, INotifyPropertyChanged
    {
        public BarEditItemEx()
        {
            EditValueChanged += OnEditValueChanged;
        }

        private void OnEditValueChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            // CanExecute is not checked before Execute.
            if (Command != null) Command.Execute(null);
        }

        public void CleanUp()
        {
            EditValueChanged -= OnEditValueChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying to a local keeps a concurrent unsubscribe from nulling the event between
            // check and call.
            var handler = PropertyChanged;
            handler?.Invoke(this, e);
        }
    }
}
