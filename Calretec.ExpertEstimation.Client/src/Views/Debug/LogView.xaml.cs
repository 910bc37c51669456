/*
 * Code-behind for the log debug view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Debug
{
    public partial class LogView : UserControl
    {
        public LogView()
        {
            InitializeComponent();
        }
    }
}
