using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Win32;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects.Create
{
	public partial class CreateProjectFromImportView : UserControl
	{
		public CreateProjectFromImportView()
		{
			InitializeComponent();
		}

		// This is just a button that opens a dialog so no harm in having this in the view instead of VMing it
		private void FileOpenDialog( object sender, RoutedEventArgs e )
		{
			// Filter entries are description|pattern pairs joined by "|"; the first entry covers
			// both extensions and is shown by default.
			var dialog = new OpenFileDialog { DefaultExt = ".ee4", Filter = string.Join( "|", "{0} ({1})|*{1}".FormatWith( "All Expert Estimation Project Files", ".ee3;*.ee4" ), "{0} ({1})|*{1}".FormatWith( "Expert Estimation Excelerate\\Express\\Genesis Project Files", ".ee4" ), "{0} ({1})|*{1}".FormatWith( "Expert Estimation 2014 Project Files", ".ee3" ) ) };

			// ShowDialog returns null or false on cancel, so only a confirmed choice reaches the
			// view model.
			if( dialog.ShowDialog() == true )
			{
				string filepath = dialog.FileName;
				( (CreateProjectFromImportViewModel) DataContext ).ImportFilePath = filepath;
			}
		}
	}
}
