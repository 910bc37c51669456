/*
 * Code-behind for a WPF control that puts keyboard focus on its new profile name field.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.Client.Views.File.Options
{
	public partial class CreateFormattingProfileView : UserControl
	{
		public CreateFormattingProfileView()
		{
			InitializeComponent();

			// Focus waits for Loaded, since the field cannot take focus before it joins the visual
			// tree.
			Loaded += ( sender, args ) =>
					  {
						  NewProfileNameField.Focus();
					  };
		}
	}
}
