namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for LicenceKeyView.xaml
    /// </summary>
    public partial class LicenceKeyView
    {
        public LicenceKeyView()
        {
            InitializeComponent();
        }
    }
}
