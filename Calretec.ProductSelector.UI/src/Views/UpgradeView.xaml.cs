/*
 * Code-behind that scrolls the progress list to its end whenever the items control changes height,
 * so the newest line stays visible; changes to width alone are ignored.
 */
using System.Windows.Controls;

namespace Calretec.ProductSelector.UI.Views
{
    public partial class UpgradeView : UserControl
    {
        public UpgradeView()
        {
            InitializeComponent();
            ProgressItemsControl.SizeChanged += ProgressItemsControlOnSizeChanged;
        }

        private void ProgressItemsControlOnSizeChanged(object sender, System.Windows.SizeChangedEventArgs args)
        {
            if (args.HeightChanged)
            {
                ProgressScrollViewer.ScrollToEnd();
            }
        }
    }
}
