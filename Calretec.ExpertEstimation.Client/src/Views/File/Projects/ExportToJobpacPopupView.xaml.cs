/*
 * Code-behind for a popup user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportToJobpacPopupView : UserControl
{
    public ExportToJobpacPopupView()
    {
        InitializeComponent();
    }
}
