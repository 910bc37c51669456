/*
 * Code-behind for a WPF project creation control; its constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects.Create
{
	public partial class CreateProjectFromProjectView : UserControl
	{
		public CreateProjectFromProjectView()
		{
			InitializeComponent();
		}
	}
}
