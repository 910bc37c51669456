/*
 * Holds a list of take-off sets the user can tick, and exposes the ticked ones and a select-all
 * toggle. Any item change reported by the collection refreshes every bound property. SetData
 * replaces the list but carries the ticks over by Id, and Dispose unhooks the handler.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using Caliburn.Micro;

using Calretec.ExpertEstimation.ClientInfrastructure;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations
{
	public class TakeOffSetsSelectionViewModel : PropertyChangedBaseEx, IDisposable
	{
		private BindableCollectionEx<TakeOffSetSelectionModel> items;
		public TakeOffSetsSelectionViewModel()
		{
			Items = new BindableCollectionEx<TakeOffSetSelectionModel>(true);
			Items.ItemChanged += RefreshSelectionView;
		}
		/// <summary>
		/// Gets/sets a selected state for all items.
		/// </summary>
		public bool AreAllSelected
		{
			// An empty list reads as not all selected, so a header checkbox stays unchecked even
			// though All alone would return true.
			get => Items.Any() && Items.All(i => i.IsSelected);
			set
			{
				if (Equals(AreAllSelected, value)) return;

				Items.ForEach(i => i.IsSelected = value);
				NotifyOfPropertyChange(() => AreAllSelected);
			}
		}

		public BindableCollectionEx<TakeOffSetSelectionModel> Items
		{
			get { return items; }
			private set
			{
				if(items == value) return;
				items = value;
				NotifyOfPropertyChange(() => AreAllSelected);
				NotifyOfPropertyChange(() => SelectedItems);
				NotifyOfPropertyChange(() => Items);
			}
		}

		public TakeOffSetSelectionModel[] SelectedItems => Items.Where(i => i.IsSelected).ToArray();

		/// <summary>
		/// Tries to set a previosly selected state to loaded set of items.
		/// </summary>
		public void SetData(TakeOffSetSelectionModel[] models)
		{
			if (Items.Any())
			{
				// Ticks are matched by Id only. With old items A and B ticked and new models B and
				// C, B comes back ticked and C unticked, and any tick already on a model is
				// overwritten.
				var selectedsIds = Items.Where(m => m.IsSelected).Select(m => m.Id).ToHashSet();

				foreach(var loadedModel in models)
				{
					loadedModel.IsSelected = selectedsIds.Contains(loadedModel.Id);
				}
			}

			Items.Clear();
			Items.AddRange(models);
			NotifyOfPropertyChange(() => AreAllSelected);
		}

		/// <summary>
		/// Passing null signals that all properties changed, so AreAllSelected and SelectedItems
		/// are re-read after any item change.
		/// </summary>
		void RefreshSelectionView(object sender, NotifyCollectionItemChangeEventArgs<TakeOffSetSelectionModel> e) => NotifyOfPropertyChange(null);

		public void Dispose()
		{
			Items.ItemChanged -= RefreshSelectionView;
		}
	}
}
