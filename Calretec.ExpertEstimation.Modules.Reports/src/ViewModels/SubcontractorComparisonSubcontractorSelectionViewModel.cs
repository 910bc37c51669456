/*
 * Lets the user pick subcontractors for a comparison report, keeping a master list in Items and a
 * separate FilteredItems list that the select-all checkbox works on. Any change to an item in
 * Items raises a change notice for every property, so summaries and the checkbox state are
 * refreshed together. SetData reloads the list but keeps earlier choices by Id. Group-row mouse
 * handlers select or clear every row in a grid group, and Dispose removes the item-change handler
 * added in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels
{
    public class SubcontractorComparisonSubcontractorSelectionViewModel 
        : PropertyChangedBaseEx, IDisposable, ISupportFormatting
    {
        public BindableCollectionEx<SubcontractorComparisonSubcontractorSelectionModel> Items { get; } 
            = new BindableCollectionEx<SubcontractorComparisonSubcontractorSelectionModel>(true);

        /// <summary>
        /// The select-all checkbox reads and writes only this list, not Items. SetData empties it
        /// but never fills it.
        /// </summary>
        private BindableCollectionEx<SubcontractorComparisonSubcontractorSelectionModel> _filteredItems 
            = new BindableCollectionEx<SubcontractorComparisonSubcontractorSelectionModel>(true);

        public SubcontractorComparisonSubcontractorSelectionViewModel(
            FormattingViewModel formattingViewModel)
        {
            // A null property name below tells bindings that every property changed, so one
            // toggled row refreshes AreAllSelected and anything bound to the summaries.
            Items.ItemChanged += RefreshSelectionView;

            FormattingViewModel = formattingViewModel;
        }

        public FormattingViewModel FormattingViewModel { get; }

        public BindableCollectionEx<SubcontractorComparisonSubcontractorSelectionModel> FilteredItems
        {
            get => _filteredItems;
            set
            {
                if (_filteredItems == value) return;
                _filteredItems = value;
                NotifyOfPropertyChange(() => AreAllSelected);
                NotifyOfPropertyChange(() => FilteredItems);
            }
        }

        private void RefreshSelectionView(
            object                sender,
            NotifyCollectionItemChangeEventArgs<SubcontractorComparisonSubcontractorSelectionModel> e)
        {
            NotifyOfPropertyChange(null);
        }

        public void SetData(SubcontractorComparisonSubcontractorSelectionModel[] models)
        {
            // Selection is carried over by Id only when a list was already loaded. On the first
            // load the incoming IsSelected values are kept. Otherwise they are overwritten: with A
            // selected before, new models A and B come back as A selected and B not.
            if(Items.Any())
            {
                var selectedRowIds = Items
                    .Where(m => m.IsSelected)
                    .Select(m => m.Id)
                    .ToHashSet();

                foreach (var selectionModel in models)
                {
                    selectionModel.IsSelected = selectedRowIds.Contains(selectionModel.Id);
                }
            }

            // Both lists are cleared before the new models are added, so a reload never mixes old
            // and new rows.
            Items.Clear();
            FilteredItems.Clear();

            Items.AddRange(models);

            NotifyOfPropertyChange(() => AreAllSelected);
        }

        public IEnumerable<IResult> OnSelectAllMouseUp(RoutedEventArgs e)
        {
            // These are iterator methods, so nothing runs until the caller enumerates the result.
            // Non-element sources end it without changing anything.
            if (e.OriginalSource is not FrameworkElement source) yield break;

            ChangeSelectionState(source, true);
        }

        public IEnumerable<IResult> OnSelectNoneMouseUp(RoutedEventArgs e)
        {
            if (e.OriginalSource is not FrameworkElement source) yield break;;

            ChangeSelectionState(source, false);
        }

        public void ChangeSelectionState(FrameworkElement source, bool isSelected)
        {
            // Only a group-row element whose Tag holds DevExpress group data is acted on. The rows
            // come from that group's container, and rows holding other types are skipped by
            // OfType.
            if (source.Tag is not GridGroupValueData groupValueData) return;

            var groupItems = groupValueData.RowData.DataRowsContainer.Items
                .Cast<RowData>();

            if (groupItems.None()) return;

            foreach (var model in groupItems.Select(m => m.Row)
                         .OfType<SubcontractorComparisonSubcontractorSelectionModel>())
            {
                model.IsSelected = isSelected;
            }
        }

        public IEnumerable<string> GetSelectedItemSummaries()
        {
            // The checks run in this order, so an empty Items list reports no selection rather
            // than all selected.
            if (Items.None(r => r.IsSelected))
            {
                yield return "No Subcontractors selected";
                yield break;
            }

            if (Items.All(r => r.IsSelected))
            {
                yield return "All Subcontractors selected";
                yield break;
            }

                // With some but not all selected, each line reads "ComparisonName - Name", sorted
                // alphabetically.
                var unitArray = Items
                    .Where(r => r.IsSelected)
                    .Select(r => r.ComparisonName + " - " + r.Name)
                    .OrderBy(name => name)
                    .ToArray();

                foreach (string unit in unitArray)
                {
                    yield return unit; 
                }
        }

        public bool? AreAllSelected
        {
            get
            {
                // Three states: an empty filtered list counts as all selected (true). One of three
                // selected gives null.
                if (FilteredItems.All(i => i.IsSelected)) return true;
                if (!FilteredItems.Any(i => i.IsSelected)) return false;
                return null;
            }
            set
            {
                // Setting null clears every filtered row, because GetValueOrDefault turns it into
                // false.
                if (AreAllSelected == value) return;
                FilteredItems.ForEach(i => i.IsSelected = value.GetValueOrDefault());
                NotifyOfPropertyChange(() => AreAllSelected);
            }
        }

        public void Dispose()
        {
            Items.ItemChanged -= RefreshSelectionView;
        }
    }
}
