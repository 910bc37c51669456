/*
 * User control code-behind that does nothing beyond loading its XAML content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportValidationResultView : UserControl
{
    public ExportValidationResultView()
    {
        InitializeComponent();
    }
}
