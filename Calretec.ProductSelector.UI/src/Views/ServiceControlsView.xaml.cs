/*
 * Code-behind for the service controls view; it only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ServiceControlsView.xaml
    /// </summary>
    public partial class ServiceControlsView : UserControl
    {
        public ServiceControlsView()
        {
            InitializeComponent();
        }
    }
}
