/*
 * Code-behind for a WPF properties view whose constructor loads the XAML and moves keyboard focus
 * to the user column values grid whenever a mouse button is released over it.
 */
using System.Windows.Controls;
using System.Windows.Input;

using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CostSchedules.Direct
{
    /// <summary>
    /// Interaction logic for DirectCostSchedulePropertiesView.xaml
    /// </summary>
    public partial class DirectCostSchedulePropertiesView : UserControl, IHaveMultipleGrids
    {
        public DirectCostSchedulePropertiesView()
        {
            // This must run before the next line, because it assigns the UserColumnValuesGrid
            // field that the handler is attached to.
            this.InitializeComponent();
            // Keyboard input then goes to the grid after it is clicked.
            UserColumnValuesGrid.MouseUp += (o, e) => Keyboard.Focus(UserColumnValuesGrid);
        }
    }
}
