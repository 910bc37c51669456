using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportToExpertProjectView : UserControl
{
    /// <summary>
    /// The combo boxes and buttons bind to view-model members by x:Name.
    /// </summary>
    public ExportToExpertProjectView()
    {
        InitializeComponent();
    }
}
