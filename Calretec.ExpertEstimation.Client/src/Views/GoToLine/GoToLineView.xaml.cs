/*
 * Code-behind for the go-to-line view that waits for Loaded and then moves keyboard focus into the
 * line-number text box, so typing can start at once.
 */
using System.Windows;
using Calretec.ExpertEstimation.Client.ViewModels.GoToLine;

namespace Calretec.ExpertEstimation.Client.Views.GoToLine
{
    /// <summary>
    ///     Interaction logic for GoToLineView.xaml
    /// </summary>
    public partial class GoToLineView
    {
        public GoToLineView()
        {
            InitializeComponent();
            Loaded += FocusTextBox;
        }

        private void FocusTextBox(object sender, RoutedEventArgs e)
        {
            LineNumberToGoTo.Focus();
        }
    }
}
