/*
 * Code-behind for a WPF user control that builds its XAML content and moves keyboard focus into
 * the user column values grid after a click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;

using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CostSchedules.Overhead
{
    public partial class OverheadCostSchedulePropertiesView : UserControl, IHaveMultipleGrids
    {
        public OverheadCostSchedulePropertiesView()
        {
            this.InitializeComponent();
            // The handler is attached after InitializeComponent because the named grid field is
            // only assigned there. Each mouse release over the grid then gives it keyboard input.
            this.UserColumnValuesGrid.MouseUp += (o, e) =>
            {
                Keyboard.Focus(this.UserColumnValuesGrid);
            };
        }
    }
}
