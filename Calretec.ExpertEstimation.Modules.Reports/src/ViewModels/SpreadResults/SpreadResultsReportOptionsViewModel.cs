/*
 * Holds the options for the spread results report: which items to include, which units and carbon
 * factors to display, and whether to show the %CV column. SetData rebuilds the item checklist from
 * the report DTO with every item checked, then narrows it to a saved id list when the options come
 * from a view. LoadLookupData then fills the unit and factor lists, where a name starts checked
 * only if it is stored in the options model. Changes to the unit and factor lists are written back
 * to the options model as selected names and mark the options dirty. SetData clears the dirty flag
 * at the very end.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadResults;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults
{
	public class SpreadResultsReportOptionsViewModel
		: ReportOptionsViewModel<SpreadResultsDisplayOptionsModel, SpreadResultsReportDto>
	{
		private readonly IProductEditionProvider _productEditionProvider;
		private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
		private SpreadResultsItemSelectionViewModel itemsFilter;

		/// <summary>
		/// Choice lists built in LoadLookupData, matched to the options model by name and not by
		/// id.
		/// </summary>
		public GroupItemSelectionModel UnitsToDisplay { get; } = new GroupItemSelectionModel();
		public GroupItemSelectionModel FactorsToDisplay { get; } = new GroupItemSelectionModel();

		public SpreadResultsReportOptionsViewModel(
			IClientEventBroker clientEventBroker,
			IUserPreferenceStore userPreferenceStore,
			IProductEditionProvider productEditionProvider,
			ISecurityProvider securityProvider,
			IDirectCostScheduleProvider directCostScheduleProvider,
			FormattingViewModel.Factory formattingViewModelFactory)
			: base(clientEventBroker, securityProvider, userPreferenceStore)
		{
			this._productEditionProvider = productEditionProvider;
			this._directCostScheduleProvider = directCostScheduleProvider;
			// Unlike the nominations options, the checklist gets the options model itself.
			this.ItemsFilter = new SpreadResultsItemSelectionViewModel(formattingViewModelFactory, this.ReportOptionsModel, true);
			// Only the instance created here gets this handler, so a checklist assigned later
			// through the setter would not mark the options dirty.
			this.ItemsFilter.PropertyChanged += (s, e) => this.IsDirty = true;
			this.UnitsToDisplay.DirtyChanged += this.UnitsToDisplayDirtyChanged;
			this.FactorsToDisplay.DirtyChanged += this.FactorsToDisplayDirtyChanged;
		}

		public SpreadResultsItemSelectionViewModel ItemsFilter
		{
			get => this.itemsFilter;
			set
			{
				if (Equals(this.itemsFilter, value))
				{
					return;
				}
				this.itemsFilter = value;
				this.NotifyOfPropertyChange();
			}
		}

		public override IEnumerable<string> Summary
		{
			get
			{
				if (this.UnitsToDisplay != null && this.UnitsToDisplay.Items.Any())
				{
					// Shows the checked count over the total, for example "2/5 units selected"
					// when 2 of 5 units are checked.
					yield return string.Format("{0}/{1} units selected", this.UnitsToDisplay.Items.Count(u => u.IsSelected), this.UnitsToDisplay.Items.Count);
				}

				if (this.FactorsToDisplay != null && this.FactorsToDisplay.Items.Any())
				{
					yield return string.Format("{0}/{1} Carbon Factors selected", this.FactorsToDisplay.Items.Count(u => u.IsSelected), this.FactorsToDisplay.Items.Count);
				}

				if (this.ReportOptionsModel.ShowPercentageCvColumn)
				{
					yield return "Show %CV per Item as a column";
				}

				foreach (var i in base.Summary)
				{
					yield return i;
				}
			}
		}

		/// <summary>
		/// The unit picker is shown only for the Enterprise edition or a higher one.
		/// </summary>
		public bool IsSelectUnitVisible
			=> this._productEditionProvider.GetEdition().IsAtLeast(Editions.Enterprise);

		public override void SetData(SpreadResultsReportDto dto)
		{
			// Read before the checklist is reloaded, because GetSelectedItemIds also checks
			// whether the checklist still holds items.
			var currentlySelectedIds = this.GetSelectedItemIds();

			var itemModelsById = this._directCostScheduleProvider.Items.ToDictionaryWithCapacity(
				i => i.Id, i => i);

			var spreadReportItems = dto.Items.ToArray();
			this.ItemsFilter.SetData(spreadReportItems.Select(
					i => new SpreadResultsReportItemSelectionModel(
						i,
						itemModelsById[i.Id],
						isSelected: true))
				.ToArray());

			if (this.ReportOptionsLoadedFromView)
			{
				// An empty id list leaves every item checked. It acts as "no restriction", not
				// "nothing selected".
				if (currentlySelectedIds.Length > 0)
				{
					foreach (var item in this.ItemsFilter.FilteredItems)
					{
						// With saved ids {A} and loaded items A and B, A stays checked and B is
						// unchecked.
						item.IsSelected = currentlySelectedIds.Contains(item.Id);
					}
				}

				var reportOptionsModel = this._userPreferenceStore.GetOrCreate<SpreadResultsDisplayOptionsModel>();
				this.MigrateGeneralReportOptions(reportOptionsModel);
			}

			// Lookup lists load after the item checklist, and IsDirty is reset last so that
			// selection changes made while loading don't leave the options dirty.
			this.LoadLookupData(dto);
			this.IsDirty = false;
		}

		private void LoadLookupData(SpreadResultsReportDto dto)
		{
			var unitSelectionModels = dto.UnitTotals.Keys
				.Distinct()
				.OrderBy(unit => unit)
				.Select(unit => this.GetSelectionModel(unit, this.ReportOptionsModel.SelectedUnits))
				.ToArray();

			this.UnitsToDisplay.Load(unitSelectionModels);

			var factorSelectionModels = dto.CarbonFactors
				.Select(factor =>
				{
					var item = this.GetSelectionModel(factor.Name, this.ReportOptionsModel.SelectedFactors);
					// The factor's Id is copied onto the selection model, because
					// GetSelectionModel only sets the name.
					item.Id = factor.Id;
					return item;
				})
				.ToArray();

			this.FactorsToDisplay.Load(factorSelectionModels);
		}

		private ItemSelectionModel GetSelectionModel(string name, string[] selectedItems)
		{
			// A name starts checked only if the options were loaded from a view and the saved list
			// holds that exact name. Otherwise it starts unchecked, so a fresh report shows no
			// unit or factor checked.
			var isSelected = this.ReportOptionsLoadedFromView
							 && selectedItems != null
							 && selectedItems.Contains(name);

			return new ItemSelectionModel { Name = name, IsSelected = isSelected };
		}

		/// <summary>
		/// Never returns null. An empty array tells SetData to keep every item checked.
		/// </summary>
		private Guid[] GetSelectedItemIds()
		{
			//No previous options to remember.
			if (this.ReportOptionsModel.SelectedItemIds.IsNullOrEmpty()
				&& this.ItemsFilter.FilteredItems.IsNullOrEmpty())
			{
				return Array.Empty<Guid>();
			}

			return this.ReportOptionsLoadedFromView
				? this.ReportOptionsModel.SelectedItemIds ?? Array.Empty<Guid>()
				: Array.Empty<Guid>();
		}

		private void UnitsToDisplayDirtyChanged(object sender, EventArgs e)
		{
			// Stores the checked names, not ids, in the options model, so the next LoadLookupData
			// can check them again by name.
			this.ReportOptionsModel.SelectedUnits = this.UnitsToDisplay.SelectedItemNames.ToArray();
			this.SetDirty();
		}

		private void FactorsToDisplayDirtyChanged(object sender, EventArgs e)
		{
			this.ReportOptionsModel.SelectedFactors = this.FactorsToDisplay.SelectedItemNames.ToArray();
			this.SetDirty();
		}
	}
}
