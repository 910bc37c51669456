/*
 * Licencing view whose licence-key box, once loaded, is focused through Dispatcher.BeginInvoke, so
 * the focus call runs after the current dispatcher work.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace Calretec.ExpertEstimation.Client.Views.Licencing
{
    public partial class LicencingView : UserControl
    {
        public LicencingView()
        {
            InitializeComponent();
        }

        private void LicenceKeyTextboxLoaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new ThreadStart(() => ((FrameworkElement)sender).Focus()));
        }
    }
}
