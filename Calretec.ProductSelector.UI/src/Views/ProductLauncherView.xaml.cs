namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ProductLauncherView.xaml
    /// </summary>
    public partial class ProductLauncherView
    {
        public ProductLauncherView()
        {
            InitializeComponent();
        }
    }
}
