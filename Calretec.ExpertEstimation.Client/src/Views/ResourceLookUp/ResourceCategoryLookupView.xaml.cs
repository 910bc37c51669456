/*
 * Code-behind for the resource category lookup view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ResourceLookUp
{
    /// <summary>
    /// Interaction logic for ResourceCategoryLookupView.xaml
    /// </summary>
    public partial class ResourceCategoryLookupView : UserControl
    {
        public ResourceCategoryLookupView()
        {
            InitializeComponent();
        }
    }
}
