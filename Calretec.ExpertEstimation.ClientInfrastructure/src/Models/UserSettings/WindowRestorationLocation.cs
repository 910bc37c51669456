using Calretec.ExpertEstimation.ClientInfrastructure.Controls.WindowsLayout;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    /// <summary>
    /// Where the main window was when the client last closed; empty until first saved.
    /// </summary>
    public class WindowRestorationLocation
    {
        public WindowPlacement? Placement { get; set; }
    }
}
