/*
 * Supplies the option settings for the direct cost summary report: which schedule items are
 * included, sorting, display flags and a text summary of the current choices. The constructor
 * wires an item selection filter whose changes are written back into ReportOptionsModel and mark
 * the options dirty. SetData must run whenever new report data arrives. It rebuilds the item list
 * from the provider's schedule items. When the options came from a saved view, it reapplies the
 * saved item selection and stored preferences. It then loads lookup data and clears the dirty
 * flag.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostSummary;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.DirectCostSummary
{
    public sealed class DirectCostSummaryReportOptionsViewModel : CostSummaryReportOptionsViewModelBase<DirectCostSummaryReportDisplayOptionsModel, CostSummaryReportDto>
    {
        /// <summary>
        /// Source of the schedule item models that SetData looks up by Id to build the selectable
        /// item list.
        /// </summary>
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

        public DirectCostSummaryReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore, IProductEditionProvider productEditionProvider, ISecurityProvider securityProvider, IDirectCostScheduleProvider directCostScheduleProvider, FormattingViewModel.Factory formattingViewModelFactory)
            : base(clientEventBroker, securityProvider, userPreferenceStore, productEditionProvider)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
            // Builds SortByOptions, which Summary indexes by ReportOptionsModel.SortBy to name the
            // sort field.
            InitializeSortByOptions();
            ItemsFilter = new CostScheduleItemSelectionViewModel(formattingViewModelFactory, ReportOptionsModel.ItemSelectionFilter, true);
            // Keeps the options model in step with the filter. Only a change to Filter is copied
            // back to ReportOptionsModel.ItemSelectionFilter, but any property change on the
            // filter sets IsDirty.
            ItemsFilter.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ItemsFilter.Filter))
                {
                    ReportOptionsModel.ItemSelectionFilter = ItemsFilter.Filter;
                }

                IsDirty = true;
            };
        }

        /// <summary>
        /// Lines are produced lazily in a fixed order: resource type flags, the sort line, the
        /// quantity filter, the selection counts, anticipated totals and define values, then every
        /// line from the base class. Each count line reads selected/total, for example 3 of 5 units
        /// selected gives "3/5 units selected". A count line is left out when its list is empty.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                if (ReportOptionsModel.ShowResourceTypeTotals)
                {
                    yield return Properties.Resources.ShowResourceTypeTotalsSummary;
                }

                if (ReportOptionsModel.ShowResourceTypeRates)
                {
                    yield return Properties.Resources.ShowResourceTypeRatesSummary;
                }

                // The sort line is the only line always present; its field name comes from
                // SortByOptions and its direction from SortDescending.
                yield return string.Format(Properties.Resources.SortingFormattedSummary,
                                           SortByOptions[ReportOptionsModel.SortBy],
                                           ReportOptionsModel.SortDescending
                                               ? Properties.Resources.Descending
                                               : Properties.Resources.Ascending);
                if (ReportOptionsModel.ShowOnlyItemsWithQuantity)
                {
                    yield return Properties.Resources.OnlyIncludeItemsWithQuantitySummary;
                }

                if (UnitsToDisplay.Items.Any())
                {
                    yield return $"{UnitsToDisplay.Items.Count(itemSelection => itemSelection.IsSelected)}/{UnitsToDisplay.Items.Count} units selected";
                }

                if (FactorsToDisplay.Items.Any())
                {
                    yield return $"{FactorsToDisplay.Items.Count(itemSelection => itemSelection.IsSelected)}/{FactorsToDisplay.Items.Count} Carbon Factors selected";
                }

                if (UserDefinedColumns.Items.Any())
                {
                    yield return $"{UserDefinedColumns.Items.Count(itemSelection => itemSelection.IsSelected)}/{UserDefinedColumns.Items.Count} user defined columns selected";
                }

                if (ReportOptionsModel.ShowAnticipatedTotals)
                {
                    yield return Properties.Resources.ShowAnticipatedTotalsSummary;
                }

                if (ReportOptionsModel.ShowDefineValue)
                {
                    yield return "Show define values";
                }

                foreach (var summary in base.Summary)
                {
                    yield return summary;
                }
            }
        }

	    public override void SetData(CostSummaryReportDto dto)
	    {
		    // Items are indexed by Id so each dto row can be matched to its provider model. The as
		    // cast yields null for a provider item that is not a CostScheduleItemDataModel. A dto
		    // item whose Id is absent from the provider makes the dictionary indexer on the next
		    // line throw.
		    var itemModelsById = _directCostScheduleProvider.Items.ToDictionaryWithCapacity(i => i.Id, i => i as CostScheduleItemDataModel);
		    ItemsFilter.SetData(dto.Items.Select(i => new CostScheduleItemSelectionModel(itemModelsById[i.Id], true)).ToArray());

		    // Saved selections and preferences are applied only when the options were loaded from
		    // a saved view; otherwise the items keep the state they were created with.
		    if (ReportOptionsLoadedFromView)
		    {
			    // A null or empty SelectedItemIds leaves every item as created. Otherwise any item
			    // whose Id is not listed is deselected; for example, saved ids {1,3} over items 1,
			    // 2 and 3 clears only item 2.
			    if (ReportOptionsModel.SelectedItemIds.IsNullOrEmpty() == false)
			    {
				    foreach (var item in ItemsFilter.Items.Where(i => !ReportOptionsModel.SelectedItemIds.Contains(i.Id)))
				    {
					    item.IsSelected = false;
				    }
			    }

			    // Anticipated totals and define values come from the stored user preferences,
			    // after MigrateGeneralReportOptions has run on them, rather than from the loaded
			    // view.
			    var optionsDto = _userPreferenceStore.GetOrCreate<DirectCostSummaryReportDisplayOptionsModel>(false);
			    MigrateGeneralReportOptions(optionsDto);

			    ReportOptionsModel.ShowAnticipatedTotals = optionsDto.ShowAnticipatedTotals;
			    ReportOptionsModel.ShowDefineValue = optionsDto.ShowDefineValue;
		    }

		    LoadLookupData(dto);
		    // Cleared after all loading steps so that changes made while loading, such as filter
		    // property changes that set IsDirty, do not leave the options marked as edited.
		    IsDirty = false;
	    }
    }
}
