/*
 * Code-behind for a WPF import control; its constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects.Create.Import
{
	public partial class CatsImportValidationFailView : UserControl
	{
		public CatsImportValidationFailView()
		{
			InitializeComponent();
		}
	}
}
