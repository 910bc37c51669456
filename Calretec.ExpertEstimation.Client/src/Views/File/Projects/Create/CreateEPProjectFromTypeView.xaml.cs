/*
 * Code-behind for a user control; it adds no logic of its own beyond loading the markup through
 * InitializeComponent.
 */
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using System.Windows;
using System.Windows.Controls;


namespace Calretec.ExpertEstimation.Client.Views.File.Projects.Create;

/// <summary>
/// Interaction logic for CreateEPProjectFromTypeView.xaml
/// </summary>

public partial class CreateEPProjectFromTypeView : UserControl
{
    public CreateEPProjectFromTypeView()
    {
        InitializeComponent();
    }
}
