/*
 * WPF code-behind that loads the XAML layout and exposes the grid control named there through
 * IHaveAGrid.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.Modals;
/// <summary>
/// Interaction logic for DeleteConfigurationsView.xaml
/// </summary>
public partial class DeleteConfigurationsView : UserControl, IHaveAGrid
{
    public DeleteConfigurationsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// ReportConfigs is assigned by InitializeComponent, so this is null before the constructor
    /// finishes.
    /// </summary>
    public ZoomableGridControl Grid => ReportConfigs;
}
