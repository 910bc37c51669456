/*
 * Code-behind that only loads the user column lookup view's XAML layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.UserColumnLookup;

public partial class UserColumnLookupView : UserControl
{
    public UserColumnLookupView()
    {
        InitializeComponent();
    }
}
