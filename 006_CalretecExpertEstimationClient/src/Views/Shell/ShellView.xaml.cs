using System.Windows;

namespace Calretec.ExpertEstimation.Client.Views.Shell
{
    /// <summary>
    /// The main window; it shows the active workspace.
    /// </summary>
    public partial class ShellView : Window
    {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
