/*
 * Code-behind for the edit resource view; it only loads its layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    public partial class EditResourceView : UserControl
    {
        public EditResourceView()
        {
            InitializeComponent();
        }
    }
}
