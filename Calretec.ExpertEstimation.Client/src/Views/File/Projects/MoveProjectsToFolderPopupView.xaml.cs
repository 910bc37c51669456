/*
 * Popup control that moves keyboard focus to the destination folder combo box the first time it
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects
{
    public partial class MoveProjectsToFolderPopupView : UserControl
    {
        public MoveProjectsToFolderPopupView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the focus move happen once, because Loaded fires again whenever
            // the control is re-added to the visual tree.
            Loaded -= OnLoaded;
            DestinationFolderComboBox.Focus();
        }
    }
}
