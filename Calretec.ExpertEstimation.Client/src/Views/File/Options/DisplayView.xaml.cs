/*
 * Code-behind for the display options view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Options
{
    public partial class DisplayView : UserControl
    {
        public DisplayView()
        {
            InitializeComponent();
        }
    }
}
