/*
 * WPF user control code-behind whose constructor only loads the XAML-defined layout through
 * InitializeComponent; no other logic lives here.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeDetail
{
    /// <summary>
    /// Interaction logic for CodeDetailPropertiesView.xaml
    /// </summary>
    public partial class CodeDetailPropertiesView : UserControl
    {
        public CodeDetailPropertiesView()
        {
            InitializeComponent();
        }
    }
}
