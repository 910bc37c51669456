namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for LicenceKeyNewView.xaml
    /// </summary>
    public partial class LicenceKeyNewView
    {
        public LicenceKeyNewView()
        {
            InitializeComponent();
        }
    }
}
