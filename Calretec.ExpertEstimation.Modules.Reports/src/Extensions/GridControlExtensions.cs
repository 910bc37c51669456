using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Data;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using DevExpressGrid = DevExpress.Xpf.Grid;
using static Calretec.ExpertEstimation.Extensions.StringExtensions;
using static Calretec.ExpertEstimation.Extensions.EnumerableExtensions;
using static Calretec.ExpertEstimation.ClientInfrastructure.Extensions.StringExtensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Extensions
{
    public static class GridControlExtensions
    {
        /// <summary>
        /// The list that holds the rows the grid leaves after its filter (rows in collapsed groups
        /// too), refilled when its rows or its filter change, e.g. a selection view model's FilteredItems.
        /// </summary>
        public static readonly DependencyProperty FilteredItemsProperty = DependencyProperty.RegisterAttached("FilteredItems", typeof(IList), typeof(GridControlExtensions),
            new PropertyMetadata(null, OnFilteredItemsChanged));

        public static IList GetFilteredItems(DependencyObject grid) => (IList)grid.GetValue(FilteredItemsProperty);

        public static void SetFilteredItems(DependencyObject grid, IList value) => grid.SetValue(FilteredItemsProperty, value);

        private static void OnFilteredItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DevExpressGrid.GridControl)d;
            void Fill()
            {
                var filteredItems = GetFilteredItems(grid);
                filteredItems?.Clear();
                // Data row handles run from 0 over every row that passes the filter, grouped or not.
                for (var rowHandle = 0; filteredItems != null && grid.IsValidRowHandle(rowHandle); rowHandle++)
                {
                    filteredItems.Add(grid.GetRow(rowHandle));
                }
            }

            // The rows are followed from the grid's item source, whichever of the two is bound first.
            void Follow()
            {
                if (grid.ItemsSource is INotifyCollectionChanged rows) rows.CollectionChanged += (_, _) => Fill();
                Fill();
            }

            if (e.OldValue != null)
            {
                Fill();
                return;
            }

            grid.FilterChanged += (_, _) => Fill();
            grid.ItemsSourceChanged += (_, _) => Follow();
            Follow();
        }

        /// <summary>
        /// Adds one grid column per user column not yet in existingUserColumns, and records each
        /// new column there so later calls skip it. Duplicate ids within one call add only the
        /// first.
        /// </summary>
        public static void GenerateUserColumns(this DevExpressGrid.GridControl gridControl, IEnumerable<UserColumnModel> columns, IDictionary<Guid, DevExpressGrid.GridColumn> existingUserColumns, Style styleToUse)
        {
            // Batching the additions between BeginUpdate and EndUpdate lets the grid refresh once
            // instead of once per column.
            gridControl.Columns.BeginUpdate();

            columns.ForEach((column) =>
            {
                if (existingUserColumns.ContainsKey(column.Id))
                {
                    return;
                }

                // The prefix and name cleanup give a valid element name; for example a column
                // named "Cost Code" gets a name starting "udc_".
                var name = ("udc_" + column.Name).GenerateValidFrameworkElementName();

                var newColumn = new DevExpressGrid.GridColumn()
                {
                    // Use a prefix to avoid naming conflicts with core table view columns
                    Name = name,
                    Header = column.PropertiesPaneString,
                    Style = styleToUse,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                    {
                        TextWrapping = TextWrapping.Wrap
                    },
                    Tag = column.Id,
                    Width = 100,
                };

                // The binding set below supplies the cell values; FieldName holds the user
                // column's name.
                newColumn.FieldName = column.Name;

                // Do a manual binding using the UserColumnValues property of the viewmodel wrapper for each row goes through
                // This is to fix the weird issue whereby the detail grid mode maps the bindings incorrectly for multiple user columns
                newColumn.Binding = new Binding("RowData.Row.UserColumnValues[{0}]".FormatWith(column.Id))
                {
                    Mode = BindingMode.OneWay
                };

                gridControl.Columns.Add(newColumn);

                // Recording the column here is what stops a second call from adding the same user
                // column again.
                existingUserColumns[column.Id] = newColumn;
            });

            gridControl.Columns.EndUpdate();
        }
    }
}
