/*
 * Code-behind for a WPF user control whose only logic is building the content defined in its XAML.
 */
using System.Windows.Controls;

using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CreateTakeOffSet
{
    public partial class ImportAgtekTakeOffSetView : UserControl
    {
        public ImportAgtekTakeOffSetView()
        {
            InitializeComponent();
        }
    }
}
