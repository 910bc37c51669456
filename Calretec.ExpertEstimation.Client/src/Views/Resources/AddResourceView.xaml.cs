/*
 * Code-behind for the add resource view; it only loads its layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    public partial class AddResourceView : UserControl
    {
        public AddResourceView()
        {
            InitializeComponent();
        }
    }
}
