/*
 * Holds the subcontractor comparisons a report can include, plus a filtered view that drives a
 * three-state select-all. Any change to an item in Items raises a change notification for every
 * property of this view model, so bound summaries and checkboxes update. SetData replaces the list
 * but keeps earlier selections, matched by Id. GetSelectedItemSummaries turns the selection into
 * display lines, and Dispose removes the item-change subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels;

public class SubcontractorComparisonSelectionViewModel : PropertyChangedBaseEx, ISupportFormatting, IDisposable
{
    private BindableCollectionEx<SubcontractorComparisonSelectionModel> _items;
    private BindableCollectionEx<SubcontractorComparisonSelectionModel> _filteredItems;

    public SubcontractorComparisonSelectionViewModel(FormattingViewModel formattingViewModel)
    {
        Items = new BindableCollectionEx<SubcontractorComparisonSelectionModel>(true);
        FilteredItems = new BindableCollectionEx<SubcontractorComparisonSelectionModel>(true);
        Items.ItemChanged += RefreshSelectionView;
        FormattingViewModel = formattingViewModel;
    }

    public BindableCollectionEx<SubcontractorComparisonSelectionModel> Items
    {
        get => _items;
        private set
        {
            if (ReferenceEquals(_items, value)) return;

            _items = value;
            NotifyOfPropertyChange(() => Items);
        }
    }

    public BindableCollectionEx<SubcontractorComparisonSelectionModel> FilteredItems
    {
        get => _filteredItems;
        set
        {
            if (ReferenceEquals(_filteredItems, value))
                return;

            _filteredItems = value;
            NotifyOfPropertyChange(() => AreAllSelected);
            NotifyOfPropertyChange(() => FilteredItems);
        }
    }

    public void Dispose()
    {
        Items.ItemChanged -= RefreshSelectionView;
    }

    private void RefreshSelectionView(object sender, NotifyCollectionItemChangeEventArgs<SubcontractorComparisonSelectionModel> e)
    {
        // A null property name tells listeners that every property may have changed.
        NotifyOfPropertyChange(null);
    }

    public void SetData(SubcontractorComparisonSelectionModel[] models)
    {
        // Selection is carried over only when items were loaded before. On a first load, the
        // incoming IsSelected values are kept. For example, old A (selected) and B, then new A, B
        // and C, gives A selected and B and C unselected.
        if (Items.Any())
        {
            HashSet<Guid> selectedIds = Items
                                        .Where(static m => m.IsSelected)
                                        .Select(static m => m.Id)
                                        .ToHashSet();

            foreach (SubcontractorComparisonSelectionModel subcomparison in models)
            {
                subcomparison.IsSelected = selectedIds.Contains(subcomparison.Id);
            }
        }

        Items.Clear();
        // FilteredItems is left empty here, so AreAllSelected reads an empty collection until it
        // is filled elsewhere.
        FilteredItems.Clear();

        Items.AddRange(models);

        NotifyOfPropertyChange(() => AreAllSelected);
    }
    
    /// <summary>
    /// Empty Items gives the "No ... selected" line. A partial selection gives the selected names
    /// in alphabetical order, one line each.
    /// </summary>
    public IEnumerable<string> GetSelectedItemSummaries()
    {
        if (Items.None(r => r.IsSelected))
            yield return "No Subcontractor Comparisons selected";
        else if (Items.All(r => r.IsSelected))
            yield return "All Subcontractor Comparisons selected";
        else
        {
            var tradeList = Items.Where(r => r.IsSelected)
                                 .Select(r => r.Name)
                                 .OrderBy(name => name)
                                 .ToArray();

            foreach (string trade in tradeList)
            {
                yield return trade;
            }
        }

        yield break;
    }

    public FormattingViewModel FormattingViewModel { get; }

    public bool? AreAllSelected
    {
        get
        {
            // All on an empty collection returns true, so with no filtered items this reports
            // true. A mix of selected and unselected items returns null.
            if (FilteredItems.All(i => i.IsSelected))
                return true;
            else if (FilteredItems.Any(i => i.IsSelected))
                return null;

            return false;
        }
        set
        {
            // Assigning the current value does nothing: setting null during a mixed selection is a
            // no-op. Otherwise true selects every filtered item, and false or null deselects them
            // all.
            if (Equals(AreAllSelected, value))
                return;

            FilteredItems.ForEach(i => i.IsSelected = value ?? false);
            NotifyOfPropertyChange(() => AreAllSelected);
        }
    }
}
