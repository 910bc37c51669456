/*
 * WPF user control whose layout and behavior come entirely from XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.Modals;

public partial class ImportSelectFileView : UserControl
{
    public ImportSelectFileView()
    {
        InitializeComponent();
    }
}
