/*
 * Code-behind for the current locks debug view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Debug
{
    public partial class CurrentLocksView : UserControl
    {
        public CurrentLocksView()
        {
            InitializeComponent();
        }
    }
}
