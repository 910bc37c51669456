/*
 * Code-behind for the user details options view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Options
{
    public partial class UserDetailsView : UserControl
    {
        public UserDetailsView()
        {
            InitializeComponent();
        }
    }
}
