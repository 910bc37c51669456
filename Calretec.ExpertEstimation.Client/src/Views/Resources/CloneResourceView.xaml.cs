/*
 * Code-behind for the clone resource view; it only loads its layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    public partial class CloneResourceView : UserControl
    {
        public CloneResourceView()
        {
            InitializeComponent();
        }
    }
}
