/*
 * Code-behind with no logic beyond loading the XAML-declared layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.Modals;

public partial class ManageConfigurationsView : UserControl
{
    public ManageConfigurationsView()
    {
        InitializeComponent();
    }
}
