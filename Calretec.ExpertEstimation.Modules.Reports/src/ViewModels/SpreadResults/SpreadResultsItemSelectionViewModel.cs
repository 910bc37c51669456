/*
 * Keeps a list of report item selections in step with the display options for text-only,
 * provisional-sum and formula lines, in both directions. When an item changes, ShowTextOnlyItems
 * and ShowProvisionalSums are recomputed from the items. When one of those options, ShowFormulas
 * or this object's own AreAllSelected changes, the matching items are selected or deselected.
 * UpdateLineSelection wraps each direction in a flag, so the writes it makes cannot set off the
 * opposite update. SetData merges new item models by Id into both Items and FilteredItems.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadResults;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults
{
	public class SpreadResultsItemSelectionViewModel : PropertyChangedBaseEx, ISupportFormatting
	{
		/// <summary>
		/// Set only as the last step of the constructor, so UpdateSelection ignores the property
		/// changes raised while the constructor assigns its properties.
		/// </summary>
		private readonly bool _initialized;

		/// <summary>
		/// True only while an UpdateLineSelection action runs; a nested request made during that
		/// time is dropped, not queued.
		/// </summary>
		private bool _lineSelectionUpdating;

		private SpreadResultsDisplayOptionsModel _displayOptionsModel;
		public SpreadResultsDisplayOptionsModel DisplayOptionsModel
		{
			get => _displayOptionsModel;
			set
			{
				if (_displayOptionsModel == value)
				{
					return;
				}

				_displayOptionsModel = value;
				NotifyOfPropertyChange(nameof(DisplayOptionsModel));
			}
		}

		private bool _hasProvisionalItems;
		public bool HasProvisionalItems
		{
			get => _hasProvisionalItems;
			set
			{
				if (Equals(_hasProvisionalItems, value))
				{
					return;
				}

				_hasProvisionalItems = value;
				NotifyOfPropertyChange(nameof(HasProvisionalItems));
			}
		}

		public bool? AreAllSelected
		{
			// Example: three filtered items with one selected give null, and none selected give
			// false. An empty FilteredItems gives true, because All is true on an empty sequence.
			get => FilteredItems.All(i => i.IsSelected) ? true : !FilteredItems.Any(i => i.IsSelected) ? false : null;
			set
			{
				// If the state is mixed (null) and null is assigned, this returns early and
				// nothing changes.
				if (AreAllSelected == value)
				{
					return;
				}

				// Only filtered items are touched. A null value deselects them.
				FilteredItems.ForEach(i => i.IsSelected = value ?? false);
				// This raises PropertyChanged, which reaches UpdateSelection, so the text-only and
				// provisional-sum options are then recomputed from the new selection.
				NotifyOfPropertyChange(nameof(AreAllSelected));
			}
		}

		private BindableCollectionEx<SpreadResultsReportItemSelectionModel> _items;
		public BindableCollectionEx<SpreadResultsReportItemSelectionModel> Items
		{
			get => _items;
			private set
			{
				if (_items == value)
				{
					return;
				}

				_items = value;
				// The three private queries are built on Items, so bindings to them are told to
				// re-read as well.
				NotifyOfPropertyChange(nameof(TextOnlyItems));
				NotifyOfPropertyChange(nameof(ProvisionalSumItems));
				NotifyOfPropertyChange(nameof(FormulaItems));
				NotifyOfPropertyChange(nameof(Items));
			}
		}

		private BindableCollectionEx<SpreadResultsReportItemSelectionModel> _filteredItems;
		public BindableCollectionEx<SpreadResultsReportItemSelectionModel> FilteredItems
		{
			get => _filteredItems;
			private set
			{
				if (_filteredItems == value)
				{
					return;
				}

				_filteredItems = value;
				NotifyOfPropertyChange(nameof(AreAllSelected));
				NotifyOfPropertyChange(nameof(FilteredItems));
			}
		}

		/// <summary>
		/// A lazy query that Items re-evaluates on each use. It is never cached.
		/// </summary>
		private IEnumerable<SpreadResultsReportItemSelectionModel> TextOnlyItems => Items.Where(item => item.IsTextOnly);

		private IEnumerable<SpreadResultsReportItemSelectionModel> ProvisionalSumItems => Items.Where(item => item.IsProvisional);

		private IEnumerable<SpreadResultsReportItemSelectionModel> FormulaItems => Items.Where(item => item.IsFormula);

		public SpreadResultsItemSelectionViewModel(FormattingViewModel.Factory formattingViewModelFactory, SpreadResultsDisplayOptionsModel displayOptionsModel, bool hasProvisionalItems = true)
		{
			HasProvisionalItems = hasProvisionalItems;

			Items = new BindableCollectionEx<SpreadResultsReportItemSelectionModel>(true);
			FilteredItems = new BindableCollectionEx<SpreadResultsReportItemSelectionModel>(true);

			DisplayOptionsModel = displayOptionsModel;

			FormattingViewModel = formattingViewModelFactory();

			// Item changes push selection state into the display options through ItemChanged.
			Items.ItemChanged += ItemChanged;
			PropertyChanged += (_, e) => UpdateSelection(e.PropertyName);
			// The second handler re-raises DisplayOptionsModel, so views bound to the model object
			// see changes inside it.
			DisplayOptionsModel.PropertyChanged += (_, e) =>
			{
				UpdateSelection(e.PropertyName);
				NotifyOfPropertyChange(nameof(DisplayOptionsModel));
			};

			_initialized = true;
		}

		public void SetData(IEnumerable<SpreadResultsReportItemSelectionModel> itemModels)
		{
			// An existing item whose Id is missing from itemModels is removed from both Items and
			// FilteredItems.
			var excessItems = Items.Where(d => !itemModels.Any(s => s.Id == d.Id)).ToArray();
			Items.RemoveRange(excessItems);
			FilteredItems.RemoveRange(FilteredItems.Where(d => !itemModels.Any(s => s.Id == d.Id)).ToArray());

			// Only models with unseen Ids are added. Existing instances are kept, so their current
			// IsSelected survives a reload.
			var addedItems = itemModels.Where(d => !Items.Any(s => s.Id == d.Id)).ToArray();
			Items.AddRange(addedItems);

			// Selected items not yet in the filtered list are appended; items just removed from
			// Items were dropped from the filtered list above.
			var excessFilteredItems = Items.Where(d => d.IsSelected && !FilteredItems.Where(ism => ism.IsSelected).Any(s => s.Id == d.Id)).ToArray();
			FilteredItems.AddRange(excessFilteredItems);

			NotifyOfPropertyChange(() => AreAllSelected);

			// Some consumers rely on the property changed of the item to update their state.
			foreach (var item in Items)
			{
				// A null property name tells listeners that every property of the item may have
				// changed.
				item.NotifyOfPropertyChange((string)null!);
			}
		}

		private void ItemChanged(object sender, NotifyCollectionItemChangeEventArgs<SpreadResultsReportItemSelectionModel> e)
		{
			UpdateLineSelection(() =>
			{
				// ShowFormulas is not recomputed here. It only flows from the option to the items.
				DisplayOptionsModel.ShowTextOnlyItems = TextOnlyItems.All(item => item.IsSelected);
				DisplayOptionsModel.ShowProvisionalSums = ProvisionalSumItems.All(item => item.IsSelected);
			});

			NotifyOfPropertyChange(nameof(Items));
			NotifyOfPropertyChange(() => AreAllSelected);
		}

		private void UpdateSelection(string propertyName)
		{
			if (!_initialized)
			{
				return;
			}

			if (propertyName == nameof(AreAllSelected))
			{
				UpdateLineSelection(() =>
				{
					// Only items that are both selected and present in FilteredItems count toward
					// the options here.
					DisplayOptionsModel.ShowTextOnlyItems = TextOnlyItems.TristateAll(i => i.IsSelected && FilteredItems.Contains(i));
					DisplayOptionsModel.ShowProvisionalSums = ProvisionalSumItems.TristateAll(i => i.IsSelected && FilteredItems.Contains(i));
				});
			}
			else if (propertyName == nameof(DisplayOptionsModel.ShowTextOnlyItems))
			{
				UpdateLineSelection(() =>
				{
					// A null option is treated as false, so every text-only item is deselected.
					TextOnlyItems.ForEach(item => item.IsSelected = DisplayOptionsModel.ShowTextOnlyItems ?? false);
					NotifyOfPropertyChange(() => AreAllSelected);
				});
			}
			else if (propertyName == nameof(DisplayOptionsModel.ShowProvisionalSums))
			{
				UpdateLineSelection(() =>
				{
					ProvisionalSumItems.ForEach(item => item.IsSelected = DisplayOptionsModel.ShowProvisionalSums ?? false);
					NotifyOfPropertyChange(() => AreAllSelected);
				});
			}
			else if (propertyName == nameof(DisplayOptionsModel.ShowFormulas))
			{
				UpdateLineSelection(() =>
				{
					FormulaItems.ForEach(item => item.IsSelected = DisplayOptionsModel.ShowFormulas);
					NotifyOfPropertyChange(() => AreAllSelected);
				});
			}
		}

		private void UpdateLineSelection(System.Action action)
		{
			if (_lineSelectionUpdating)
			{
				return;
			}

			_lineSelectionUpdating = true;

			action();

			_lineSelectionUpdating = false;
		}

		public void SelectOnlyFilteredItems()
		{
			// Equal counts are taken to mean that every item is filtered.
			if (Items.Count != FilteredItems.Count)
			{
				// deselect those that are not in the filtered items list
				foreach (var item in Items.Where(p => p.IsSelected && !FilteredItems.Contains(p)))
				{
					item.IsSelected = false;
				}
			}
			else
			{
				// all items are in the filtered list, so select them all
				Items.ForEach(i => i.IsSelected = true);
			}

			NotifyOfPropertyChange(() => AreAllSelected);
		}

		/// <summary>
		/// Created once by the factory in the constructor and never replaced.
		/// </summary>
		public FormattingViewModel FormattingViewModel { get; }
	}
}
