using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CarbonProfiles
{
    /// <summary>
    /// The carbon profiles, one row each.
    /// </summary>
    public partial class CarbonProfilesView : UserControl
    {
        public CarbonProfilesView() => InitializeComponent();
    }
}
