using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.Modals;

public partial class SaveConfigurationView : UserControl
{
    /// <summary>
    /// Caliburn.Micro binds the name box, its validation text and the Save and Cancel buttons by x:Name.
    /// </summary>
    public SaveConfigurationView()
    {
        InitializeComponent();
    }
}
