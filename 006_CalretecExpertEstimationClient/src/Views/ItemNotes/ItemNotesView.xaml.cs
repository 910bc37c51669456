using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ItemNotes
{
    /// <summary>
    /// Interaction logic for ItemNotesView.xaml
    /// </summary>
    public partial class ItemNotesView : UserControl
    {
        /// <summary>
        /// Holds no logic; the toolbar items and editor are declared in the XAML.
        /// </summary>
        public ItemNotesView()
        {
            InitializeComponent();
        }
    }
}
