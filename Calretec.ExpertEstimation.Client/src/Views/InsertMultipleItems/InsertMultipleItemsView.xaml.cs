/*
 * Code-behind for the insert-multiple-items view; once the control has loaded it moves keyboard
 * focus into the LineToInsert box.
 */
using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;

namespace Calretec.ExpertEstimation.Client.Views.InsertMultipleItems
{
    /// <summary>
    ///     Interaction logic for InsertMultipleItemsView.xaml
    /// </summary>
    public partial class InsertMultipleItemsView : UserControl
    {
        public InsertMultipleItemsView()
        {
            InitializeComponent();
            // The handler stays attached, so focus returns to the box each time Loaded fires.
            Loaded += FocusTextBox;
        }

        private void FocusTextBox(object sender, RoutedEventArgs e)
        {
            LineToInsert.Focus();
        }
    }
}
