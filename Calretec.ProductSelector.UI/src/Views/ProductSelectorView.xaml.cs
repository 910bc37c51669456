namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ProductSelectorView.xaml
    /// </summary>
    public partial class ProductSelectorView
    {
        public ProductSelectorView()
        {
            InitializeComponent();
        }
    }
}
