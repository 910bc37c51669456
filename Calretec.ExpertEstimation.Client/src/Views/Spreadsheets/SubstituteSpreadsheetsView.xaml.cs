/*
 * Code-behind for a user control that only builds its XAML layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreadsheets
{
    public partial class SubstituteSpreadsheetsView : UserControl
    {
        public SubstituteSpreadsheetsView()
        {
            InitializeComponent();
        }
    }
}
