/*
 * Code-behind for the loading view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Loading
{
    public partial class LoadingView : UserControl
    {
        public LoadingView()
        {
            InitializeComponent();
        }
    }
}
