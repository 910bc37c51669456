using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.PropertiesPane
{
    /// <summary>
    /// The Properties pane's view: the view of its target's properties view model.
    /// </summary>
    public partial class PropertiesPaneView : UserControl
    {
        public PropertiesPaneView()
        {
            InitializeComponent();
        }
    }
}
