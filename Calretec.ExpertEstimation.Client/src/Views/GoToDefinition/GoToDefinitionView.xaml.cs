/*
 * Code-behind for the go-to-definition view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.GoToDefinition
{
    public partial class GoToDefinitionView : UserControl
    {
        public GoToDefinitionView()
        {
            InitializeComponent();
        }
    }
}
