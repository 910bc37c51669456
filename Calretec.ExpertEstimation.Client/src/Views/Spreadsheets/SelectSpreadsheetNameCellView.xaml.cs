/*
 * Code-behind for the spreadsheet name cell selection view; it only loads its layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreadsheets
{
    public partial class SelectSpreadsheetNameCellView : UserControl
    {
        public SelectSpreadsheetNameCellView()
        {
            InitializeComponent();
        }
    }
}
