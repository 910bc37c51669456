/*
 * WPF user control code-behind; the constructor loads its XAML markup and nothing else is defined.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeLookup
{
    /// <summary>
    /// Interaction logic for CodeLookupView.xaml
    /// </summary>
    public partial class CodeLookupView : UserControl
    {
        public CodeLookupView()
        {
            InitializeComponent();
        }
    }
}
