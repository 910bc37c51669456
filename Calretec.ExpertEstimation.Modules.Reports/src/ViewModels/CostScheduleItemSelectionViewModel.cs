/*
 * Keeps a report's cost schedule item selection consistent across three views: each item's
 * IsSelected flag, the tristate AreAllSelected over the filtered items, and the filter's nullable
 * ShowTextOnlyItems and ShowProvisionalSums flags. A change to an item pushes new values up into
 * the filter flags. A filter flag change pushes its value down into every item of that mode.
 * Setting AreAllSelected writes to every filtered item. UpdateLineSelection wraps these cascades
 * so that the writes one of them makes do not start another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels;

public class CostScheduleItemSelectionViewModel : PropertyChangedBaseEx, ISupportFormatting
{
    /// <summary>
    /// True while an UpdateLineSelection action runs; nested calls made during that time are
    /// dropped.
    /// </summary>
    private bool _lineSelectionUpdating;
    /// <summary>
    /// Set last in the constructor, so UpdateSelection ignores any notification raised before
    /// construction finishes.
    /// </summary>
    private readonly bool _initialized;

    public CostScheduleItemSelectionViewModel(FormattingViewModel.Factory formattingViewModelFactory, CostScheduleItemSelectionFilterModel? filterModel = null, bool hasProvisionalItems = true)
    {
        FormattingViewModel = formattingViewModelFactory();
        
        HasProvisionalItems = hasProvisionalItems;
        
        Items = new BindableCollectionEx<CostScheduleItemSelectionModel>(true);
        FilteredItems = new BindableCollectionEx<CostScheduleItemSelectionModel>(true);

        Filter = filterModel ?? new CostScheduleItemSelectionFilterModel();
        
        Items.ItemChanged += ItemChanged;
        PropertyChanged += (_, e) => UpdateSelection(e.PropertyName);
        Filter.PropertyChanged += (_, e) =>
        {
            UpdateSelection(e.PropertyName);
            NotifyOfPropertyChange(nameof(Filter));
        };

        _initialized = true;
    }

    public CostScheduleItemSelectionFilterModel Filter { get; set => Set(ref field, value); }
    public bool HasProvisionalItems { get; set => Set(ref field, value); }

    public bool? AreAllSelected
    {
        get
        {
            // An empty FilteredItems satisfies All, so the getter returns true. Mixed selection,
            // such as 2 of 5 selected, gives null.
            if (FilteredItems.All(i => i.IsSelected))
                return true;
            if (!FilteredItems.Any(i => i.IsSelected))
                return false;
            return null;
        }
        set
        {
            if (AreAllSelected == value)
                return;

            // Setting null (the indeterminate state) deselects every filtered item; items outside
            // the filter are left alone.
            FilteredItems.ForEach(i => i.IsSelected = value ?? false);

            // Raising this notification reaches UpdateSelection, which recomputes the filter flags
            // from filtered items only.
            NotifyOfPropertyChange(nameof(AreAllSelected));
        }
    }

    public BindableCollectionEx<CostScheduleItemSelectionModel> Items
    {
        get;
        private set
        {
            if (ReferenceEquals(field, value))
                return;
            field = value;
            // These two queries read Items lazily, so swapping the collection changes their
            // results.
            NotifyOfPropertyChange(nameof(TextOnlyItems));
            NotifyOfPropertyChange(nameof(ProvisionalSumItems));
            NotifyOfPropertyChange(nameof(Items));
        }
    }

    public BindableCollectionEx<CostScheduleItemSelectionModel> FilteredItems
    {
        get;
        set
        {
            if (ReferenceEquals(field, value))
                return;
            field = value;
            NotifyOfPropertyChange(nameof(AreAllSelected));
            NotifyOfPropertyChange(nameof(FilteredItems));
        }
    }
    
    /// <summary>
    /// Both queries re-evaluate on each use, so later additions to Items are included.
    /// </summary>
    private IEnumerable<CostScheduleItemSelectionModel> TextOnlyItems => Items.Where(item => item.Mode == CostScheduleItemMode.TextOnly);
    private IEnumerable<CostScheduleItemSelectionModel> ProvisionalSumItems => Items.Where(item => item.Mode == CostScheduleItemMode.Provisional);
    
    public void SetData(CostScheduleItemSelectionModel[] models)
    {
        // The previous selection is carried over by Id only when it was partial. For example, if
        // items 1, 4 and 7 of 10 were selected, a new model with Id 4 becomes selected and one
        // with Id 9 does not. If every item was selected, or Items was empty, the new models keep
        // their own IsSelected values.
        if (Items.Any())
        {
            var selection = Items.Where(item => item.IsSelected).ToArray();
            if (selection.Length != Items.Count)
            {
                var selectionIds = selection.Select(m => m.Id).ToHashSet();
                foreach (var model in models)
                    model.IsSelected = selectionIds.Contains(model.Id);
            }
        }

        Items.Clear();
        // FilteredItems is cleared here but not refilled.
        FilteredItems.Clear();

        Items.AddRange(models);
        
        NotifyOfPropertyChange(() => AreAllSelected);
    }

    private void ItemChanged(object? sender, NotifyCollectionItemChangeEventArgs<CostScheduleItemSelectionModel> e)
    {
        UpdateLineSelection(() =>
        {
            // Run through the guard because setting these flags raises Filter.PropertyChanged, and
            // that event would otherwise push the values back into every item of the mode.
            Filter.ShowTextOnlyItems = TextOnlyItems.TristateAll(item => item.IsSelected);
            Filter.ShowProvisionalSums = ProvisionalSumItems.TristateAll(item => item.IsSelected);
        });
        NotifyOfPropertyChange(() => Items);
        NotifyOfPropertyChange(() => AreAllSelected);
    }

    private void UpdateSelection(string? propertyName)
    {
        if (!_initialized)
            return;

        if (propertyName == nameof(AreAllSelected))
        {
            UpdateLineSelection(() =>
            {
                // An item counts as selected here only if it is also in FilteredItems.
                Filter.ShowTextOnlyItems =
                    TextOnlyItems.TristateAll(i => i.IsSelected && FilteredItems.Contains(i));
                Filter.ShowProvisionalSums =
                    ProvisionalSumItems.TristateAll(i => i.IsSelected && FilteredItems.Contains(i));
            });
        }
        else if (propertyName == nameof(Filter.ShowTextOnlyItems))
        {
            UpdateLineSelection(() =>
            {
                // A null flag deselects every text-only item.
                TextOnlyItems.ForEach(item => item.IsSelected = Filter.ShowTextOnlyItems ?? false);

                NotifyOfPropertyChange(() => AreAllSelected);
            });
        }
        else if (propertyName == nameof(Filter.ShowProvisionalSums))
        {
            UpdateLineSelection(() =>
            {
                ProvisionalSumItems.ForEach(item => item.IsSelected = Filter.ShowProvisionalSums ?? false);
                NotifyOfPropertyChange(() => AreAllSelected);
            });
        }
    }

    private void UpdateLineSelection(Action action)
    {
        if (_lineSelectionUpdating)
            return;
        _lineSelectionUpdating = true;
        action.Invoke();
        _lineSelectionUpdating = false;
    }
    
    /// <summary>
    /// When the counts differ, selected items outside the filter are deselected and no filtered
    /// item is newly selected. Equal counts are taken to mean the filter shows everything, so every
    /// item is selected.
    /// </summary>
    public void SelectOnlyFilteredItems()
    {
        if (Items.Count != FilteredItems.Count)
            Items.Where(p => p.IsSelected && !FilteredItems.Contains(p)).ForEach(e => e.IsSelected = false);
        else
            Items.ForEach(i => i.IsSelected = true);

        NotifyOfPropertyChange(() => AreAllSelected);
    }

    public FormattingViewModel FormattingViewModel { get; }
}
