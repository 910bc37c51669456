namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for LicenceAgreementView.xaml
    /// </summary>
    public partial class LicenceAgreementView
    {
        public LicenceAgreementView()
        {
            InitializeComponent();
        }
    }
}
