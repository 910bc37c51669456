/*
 * Code-behind for the take-off set creation view that focuses the new name field once shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CreateTakeOffSet
{
    public partial class CreateTakeOffSetView : UserControl
    {
        public CreateTakeOffSetView()
        {
            InitializeComponent();
            // Focus is set on Loaded, when the field is part of the live visual tree.
            Loaded += (sender, args) => NewTakeOffSetName.Focus();
        }
    }
}
