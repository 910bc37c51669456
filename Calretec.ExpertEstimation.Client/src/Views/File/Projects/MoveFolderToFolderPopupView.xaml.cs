/*
 * Popup user control code-behind; the constructor only loads the XAML content and adds no
 * behavior.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects
{
    public partial class MoveFolderToFolderPopupView : UserControl
    {
        public MoveFolderToFolderPopupView()
        {
            InitializeComponent();
        }
    }
}
