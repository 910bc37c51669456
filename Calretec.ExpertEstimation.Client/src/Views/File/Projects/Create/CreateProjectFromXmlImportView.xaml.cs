/*
 * Lets the user pick an XML file and hands its path to the view model; one handler serves two
 * buttons and picks the target property by which button raised the click.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects.Create
{
	public partial class CreateProjectFromXmlImportView : UserControl
	{
		public CreateProjectFromXmlImportView()
		{
			InitializeComponent();
		}

		private void FileOpenDialog( object sender, RoutedEventArgs e )
		{
			var dialog = new OpenFileDialog { DefaultExt = ".xml", Filter = "{0} ({1})|*{1}".FormatWith( "Xml project files", ".xml;*.xml" ) };

			// ShowDialog returns a nullable bool, so a cancelled dialog leaves the view model
			// untouched.
			if( dialog.ShowDialog() == true )
			{
				var filepath = dialog.FileName;
				// DataContext must be this view model type or the cast throws.
				var viewModel = (CreateProjectFromXmlImportViewModel)DataContext;

				// Any other sender stores nothing.
				if( sender.Equals( SelectDcFile ) )
				{
					viewModel.ImportCatsDirectCostFilePath = filepath;
				}
				else if( sender.Equals( SelectOhFile ) )
				{
					viewModel.ImportCatsOverheadCostFilePath = filepath;
				}
			}
		}
	}
}
