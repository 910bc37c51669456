/*
 * Code-behind for a XAML user control; the constructor only loads the markup through
 * InitializeComponent and adds nothing else.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.TakeOffSetsConflictResolution
{
    /// <summary>
    ///     Interaction logic for TakeOffSetsConflictResolutionView.xaml
    /// </summary>
    public partial class TakeOffSetsConflictResolutionView : UserControl
    {
        public TakeOffSetsConflictResolutionView()
        {
            InitializeComponent();
        }
    }
}
