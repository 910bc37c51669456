/*
 * Code-behind for a user control that only loads its XAML content on construction.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportAdditionalDataQueryView : UserControl
{
    public ExportAdditionalDataQueryView()
    {
        InitializeComponent();
    }
}
