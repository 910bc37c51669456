/*
 * Code-behind that turns a theme menu click into a theme change on the view model.
 */
using System;
using DevExpress.Xpf.Bars;
using Calretec.ProductSelector.UI.Models.UserPreferences;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for AdvancedView.xaml
    /// </summary>
    public partial class AdvancedView
    {
        public AdvancedView()
        {
            InitializeComponent();
        }

        private void BarItemOnItemClick(object sender, ItemClickEventArgs e)
        {
            var barItem = sender as BarButtonItem;
            // The clicked item's DataContext must be a ThemeInfo, otherwise this throws; a
            // DataContext that is not an AdvancedViewModel makes the change a no-op.
            if (!(barItem?.DataContext is ThemeInfo theme))
            {
                throw new InvalidOperationException("Cannot change Theme as it is null");
            }
            (DataContext as AdvancedViewModel)?.ChangeTheme(theme);
        }
    }
}
