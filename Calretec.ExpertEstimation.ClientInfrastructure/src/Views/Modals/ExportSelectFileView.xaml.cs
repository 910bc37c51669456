/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.Modals;

public partial class ExportSelectFileView : UserControl
{
    public ExportSelectFileView()
    {
        InitializeComponent();
    }
}
