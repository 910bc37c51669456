/*
 * Loads its XAML, then puts keyboard focus straight on the substitute-resource lookup editor.
 */
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    public partial class SubstituteResourceView : UserControl
    {
        public SubstituteResourceView()
        {
            InitializeComponent();

            SubstituteResourceLookupEdit.Focus();
        }
    }
}
