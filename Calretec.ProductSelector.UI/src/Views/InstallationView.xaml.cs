namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for InstallationView.xaml
    /// </summary>
    public partial class InstallationView
    {
        public InstallationView()
        {
            InitializeComponent();
        }
    }
}
