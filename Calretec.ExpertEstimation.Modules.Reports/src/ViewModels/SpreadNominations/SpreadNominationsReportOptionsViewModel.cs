/*
 * Holds the user's choices for the spread nominations report, mainly which cost schedule items to
 * include. SetData builds the item checklist from the report DTO, looking up each item's model in
 * the direct cost schedule provider and restoring a saved selection when the options were loaded
 * from a view. Any change in the item checklist marks the options dirty, and SetData clears that
 * flag once loading is done.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Spread;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadNominations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations
{
	public class SpreadNominationsReportOptionsViewModel :
		ReportOptionsViewModel<SpreadNominationsReportDisplayOptionsModel, SpreadNominationsReportDto>
	{
		private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
		private CostScheduleItemSelectionViewModel itemsFilter;

		public SpreadNominationsReportOptionsViewModel(
			IClientEventBroker clientEventBroker,
			ISecurityProvider securityProvider,
			IUserPreferenceStore userPreferenceStore,
			IDirectCostScheduleProvider directCostScheduleProvider,
			FormattingViewModel.Factory formattingViewModelFactory)
			: base(clientEventBroker, securityProvider, userPreferenceStore)
		{
			this._directCostScheduleProvider = directCostScheduleProvider;
			this.ItemsFilter = new CostScheduleItemSelectionViewModel(formattingViewModelFactory, null, true);
			// Only the instance created here gets this handler, so a checklist assigned later
			// through the setter would not mark the options dirty.
			this.ItemsFilter.PropertyChanged += (_, _) => this.IsDirty = true;
		}
		public CostScheduleItemSelectionViewModel ItemsFilter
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
				// Puts this line ahead of the base summary lines, so it is listed first.
				if (this.ReportOptionsModel.ShowReceivedSpreadPools)
				{
					yield return Resources.ShowReceivedSpreadPools;
				}

				foreach (var i in base.Summary)
				{
					yield return i;
				}
			}
		}
		public override void SetData(SpreadNominationsReportDto dto)
		{
			// The saved selection has to be read before the checklist is reloaded below, because
			// GetSelectedItemIds also checks whether the checklist still holds items.
			var currentlySelectedIds = this.GetSelectedItemIds(
				this.ReportOptionsLoadedFromView,
				this.ItemsFilter);

			// ToDictionary throws if the provider lists the same Id twice, and the lookup below
			// throws if the DTO holds an Id the provider does not know.
			var itemModelsById = this._directCostScheduleProvider.Items.ToDictionary(
				i => i.Id, i => i);

			var spreadReportItems = dto.Items
				.Select(i => new
						 CostScheduleItemSelectionModel(
				   item: itemModelsById[i.Id],
				   isSelected: currentlySelectedIds?.Contains(i.Id) ?? true))
				.ToArray();

			this.ItemsFilter.SetData(spreadReportItems);

			if (this.ReportOptionsLoadedFromView)
			{
				var reportOptionsModel = this._userPreferenceStore.GetOrCreate<SpreadNominationsReportDisplayOptionsModel>();
				this.MigrateGeneralReportOptions(reportOptionsModel);
			}

			// Reset last, because reloading the checklist can raise PropertyChanged and mark the
			// options dirty.
			this.IsDirty = false;
		}

		/// <summary>
		/// Returns null when no selection should be restored. That is the case when there are no
		/// saved ids and the checklist is empty, or when the options did not come from a view.
		/// Otherwise it returns the saved ids, or an empty array if none are stored.
		/// </summary>
		protected Guid[]? GetSelectedItemIds(
			bool reportOptionsLoadedFromView,
			CostScheduleItemSelectionViewModel itemsFilter)
		{
			//No previous options to remember.
			if (ReportOptionsModel.SelectedItemIds.IsNullOrEmpty()
				&& itemsFilter.FilteredItems.IsNullOrEmpty())
			{
				return null;
			}

			return reportOptionsLoadedFromView
				? ReportOptionsModel.SelectedItemIds ?? Array.Empty<Guid>()
				: null;
		}
	}
}
