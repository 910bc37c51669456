namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ConfirmCloseView.xaml
    /// </summary>
    public partial class ConfirmCloseView
    {
        /// <summary>
        /// All behaviour of this view is defined in its markup.
        /// </summary>
        public ConfirmCloseView()
        {
            InitializeComponent();
        }
    }
}
