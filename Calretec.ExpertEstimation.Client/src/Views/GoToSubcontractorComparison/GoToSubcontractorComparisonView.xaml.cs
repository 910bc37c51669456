/*
 * Code-behind for the subcontractor comparison picker. It focuses the comparison grid on the first
 * load and turns Return inside the grid into a click on the Ok button, so a choice can be
 * confirmed from the keyboard. It also exposes the grid through IHaveAGrid for other code to reach
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.GoToSubcontractorComparison
{
	/// <summary>
	/// Interaction logic for GoToSubcontractorComparisonView.xaml
	/// </summary>
	public partial class GoToSubcontractorComparisonView: IHaveAGrid
    {
		public GoToSubcontractorComparisonView()
		{
			InitializeComponent();
			Loaded += GoToSubcontractorComparisonViewLoaded;
            SubcontractorComparisonGrid.PreviewKeyDown += (sender, args) =>
            {
                if (args.Key != Key.Return)
                {
                    return;
                }

                // Handling the key keeps the grid from also processing Return before the Ok click
                // is raised.
                args.Handled = true;
                Ok.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            };
        }

	    private void GoToSubcontractorComparisonViewLoaded(object sender, RoutedEventArgs e)
	    {
	        // Detaching here limits the initial focus to the first load; Loaded can fire again if
	        // the view is re-added to the tree.
	        Loaded -= GoToSubcontractorComparisonViewLoaded;
	        SubcontractorComparisonGrid.Focus();
	    }

	    #region Implementation of IHaveAGrid.

	    public ZoomableGridControl Grid
	    {
	        get { return SubcontractorComparisonGrid; }
	    }

        #endregion
    }
}
