using System.Windows;

namespace Calretec.ExpertEstimation.Shell.UI.Views
{
    /// <summary>
    /// Shown on start-up until the first other window of the shell has loaded.
    /// </summary>
    public partial class SplashScreenWindow : Window
    {
        public SplashScreenWindow()
        {
            InitializeComponent();
        }
    }
}
