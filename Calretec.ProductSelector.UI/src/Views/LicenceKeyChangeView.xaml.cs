namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for LicenceKeyChangeView.xaml
    /// </summary>
    public partial class LicenceKeyChangeView
    {
        public LicenceKeyChangeView()
        {
            InitializeComponent();
        }
    }
}
