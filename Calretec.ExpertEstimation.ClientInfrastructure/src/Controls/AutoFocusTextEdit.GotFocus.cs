/*
 * When the editor gets the focus, all of its text is selected, so typing replaces it.
 */
using System.Windows;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public partial class AutoFocusTextEdit
    {
        private void AutoFocusTextEditGotFocus(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }
    }
}
