using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.GlobalDefines
{
    public partial class GlobalDefinesView : UserControl
    {
        public GlobalDefinesView()
        {
            InitializeComponent();
        }
    }
}
