/*
 * Code-behind for a WPF options control; its constructor only loads the layout defined in its
 * XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Options
{
	public partial class CostEstimateOptionsView : UserControl
	{
		public CostEstimateOptionsView()
		{
			InitializeComponent();
		}
	}
}
