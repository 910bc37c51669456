/*
 * User control code-behind that only loads its XAML content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class NewProjectView : UserControl
{
    public NewProjectView()
    {
        InitializeComponent();
    }
}
