/*
 * Code-behind for the resource lookup view; its constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ResourceLookUp
{
    /// <summary>
    /// Interaction logic for ResourceLookupView.xaml
    /// </summary>
    public partial class ResourceLookupView : UserControl
    {
        public ResourceLookupView()
        {
            InitializeComponent();
        }
    }
}
