using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// The quantities over time grid (direct and overhead cost activities): the item columns and one
    /// quantity column per date, named by QuantityColumns so the selected cells give their dates.
    /// </summary>
    public partial class DirectCostQuantitiesOverTimeView : UserControl, IHaveQuantityOverTimeColumns
    {
        private readonly List<GridColumn> _quantityColumns = new List<GridColumn>();

        public DirectCostQuantitiesOverTimeView()
        {
            InitializeComponent();
        }

        public ZoomableGridControl Grid => QuantitiesGrid;

        public void CreateQuantityColumns(DateTime[] dates)
        {
            foreach (var date in dates)
            {
                var column = new GridColumn
                {
                    FieldName = QuantityColumns.GetFieldName(date),
                    Header = date.ToString("d", CultureInfo.CurrentCulture),
                    Binding = new Binding($"Quantities[{date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}]") { Mode = BindingMode.TwoWay }
                };
                _quantityColumns.Add(column);
                QuantitiesGrid.Columns.Add(column);
            }
        }

        /// <summary>
        /// A quantity entered in a date cell goes to the screen, which hands it to the update
        /// strategy of its rows.
        /// </summary>
        private void QuantitiesView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (DataContext is OverheadCostQuantitiesOverTimeViewModel overhead && e.Row is OverheadCostQuantitiesOverTimeItemViewModel overheadRow)
            {
                overhead.UpdateField(new[] { overheadRow }, e.Column.FieldName, e.Value, e.OldValue);
            }
            else if (DataContext is DirectCostQuantitiesOverTimeViewModel direct && e.Row is DirectCostQuantitiesOverTimeItemViewModel directRow)
            {
                direct.UpdateField(new[] { directRow }, e.Column.FieldName, e.Value, e.OldValue);
            }
        }

        public void RemoveQuantityColumns()
        {
            foreach (var column in _quantityColumns)
            {
                QuantitiesGrid.Columns.Remove(column);
            }

            _quantityColumns.Clear();
        }
    }
}
