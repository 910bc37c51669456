/*
 * Code-behind for the matrix item lookup view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixLookup
{
    public partial class MatrixItemLookupView : UserControl
    {
        public MatrixItemLookupView()
        {
            InitializeComponent();
        }
    }
}
