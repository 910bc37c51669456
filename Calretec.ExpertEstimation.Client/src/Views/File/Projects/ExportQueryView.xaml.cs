/*
 * User control code-behind whose constructor just loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportQueryView : UserControl
{
    public ExportQueryView()
    {
        InitializeComponent();
    }
}
