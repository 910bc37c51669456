/*
 * WPF user control whose code-behind does nothing beyond building its XAML-declared content in the
 * constructor.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeSetLookup
{
    /// <summary>
    /// Interaction logic for CodeSetLookupView.xaml
    /// </summary>
    public partial class CodeSetLookupView : UserControl
    {
        public CodeSetLookupView()
        {
            InitializeComponent();
        }
    }
}
