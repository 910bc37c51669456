using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects.Create.Import
{
	/// <summary>
	/// Interaction logic for FeatureWarningsView.xaml
	/// </summary>
	public partial class FeatureWarningsView : UserControl
	{
		/// <summary>
		/// Only loads the XAML markup; this view has no code-behind logic.
		/// </summary>
		public FeatureWarningsView()
		{
			InitializeComponent();
		}
	}
}
