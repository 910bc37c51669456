/*
 * Builds the view by loading its markup-defined layout through InitializeComponent, with no
 * further setup in the constructor.
 */
namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ProductLauncherInvalidLicenceKeyView.xaml
    /// </summary>
    public partial class ProductLauncherInvalidLicenceKeyView
    {
        public ProductLauncherInvalidLicenceKeyView()
        {
            InitializeComponent();
        }
    }
}
