using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportToExpertProjectView : UserControl
{
    /// <summary>
    /// The combo boxes bind their lists and selected values in the XAML; the check boxes and
    /// buttons bind to view-model members by x:Name.
    /// </summary>
    public ExportToExpertProjectView()
    {
        InitializeComponent();
    }
}
