using System.Windows;

namespace Calretec.ExpertEstimation.Client.Views.Shared.DXSplashScreen
{
    /// <summary>
    /// Shown while the client starts, until its shell window has loaded.
    /// </summary>
    public partial class SplashScreenWindow : Window
    {
        public SplashScreenWindow()
        {
            InitializeComponent();
        }
    }
}
