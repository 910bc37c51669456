/*
 * Code-behind for the help view; it only loads its layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SavvyHelp
{
    public partial class SavvyHelpView : UserControl
    {
        public SavvyHelpView()
        {
            InitializeComponent();
        }
    }
}
