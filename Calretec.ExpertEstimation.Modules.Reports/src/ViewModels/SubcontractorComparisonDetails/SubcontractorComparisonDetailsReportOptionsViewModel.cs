/*
 * Holds the user's options for the subcontractor comparison details report: which comparisons to
 * include and whether excluded subcontractors are shown. SetData rebuilds the comparison list from
 * a report DTO and carries the earlier selection over through GetSelectedItemIds. When options
 * came from a view, it also reapplies saved user preferences. Edits inside the selection child
 * view model reach this class through its PropertyChanged handler, which marks the options dirty
 * and refreshes Summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails
{
    public class SubcontractorComparisonDetailsReportOptionsViewModel
        : ReportOptionsViewModel<SubcontractorComparisonDetailsDisplayOptionsModel, SubcontractorComparisonDetailsReportDto>
    {
        private SubcontractorComparisonSelectionViewModel _itemsFilter;
        public SubcontractorComparisonDetailsReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore,
            FormattingViewModel.Factory formattingViewModelFactory)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            ItemsFilter = new SubcontractorComparisonSelectionViewModel(formattingViewModelFactory());
            // Any property change in the selection, such as ticking a comparison, counts as an
            // edit and can change the selected-item lines in Summary.
            ItemsFilter.PropertyChanged += (s, e) =>
            {
                IsDirty = true;
                NotifyOfPropertyChange(() => Summary);
            };
        }
        public SubcontractorComparisonSelectionViewModel ItemsFilter
        {
            get
            {
                return this._itemsFilter;
            }

            set
            {
                if (this._itemsFilter == value)
                {
                    return;
                }

                this._itemsFilter = value;
                this.NotifyOfPropertyChange("ItemsFilter");
            }
        }
        public bool ShowExcludedSubcontractors
        {
            // Backed by the shared ReportOptionsModel rather than a local field, so the value
            // travels with the rest of the report options.
            get => ReportOptionsModel.ShowExcludedSubcontractors;
            set
            {
                // Returning early on an unchanged value keeps change notifications from being
                // raised.
                if (Equals(ShowExcludedSubcontractors, value))
                {
                    return;
                }

                ReportOptionsModel.ShowExcludedSubcontractors = value;
                NotifyOfPropertyChange(() => ShowExcludedSubcontractors);
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(nameof(ShowExcludedSubcontractors));
            }
        }

        /// <summary>
        /// Lines come in a fixed order: the excluded flag first, then one per selected comparison
        /// as reported by the filter, then the base options.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                if (ShowExcludedSubcontractors)
                {
                    yield return "Show excluded subcontractors";
                }

                foreach (var item in ItemsFilter.GetSelectedItemSummaries())
                {
                    yield return item;
                }

                foreach (var summary in base.Summary)
                {
                    yield return summary;
                }
            }
        }

        public override void SetData(SubcontractorComparisonDetailsReportDto dto)
        {
            // Read before the filter gets new items, so the previous selection survives a reload;
            // a null result means every comparison starts selected.
            var selectedIds = GetSelectedItemIds();

            // Example: with selectedIds [A] and comparisons A and B, A is selected and B is not;
            // with null, both are selected.
            SubcontractorComparisonSelectionModel[] comparisons = dto.Comparisons.Select(i => new SubcontractorComparisonSelectionModel
            {
                Id = i.Id,
                Name = i.Name,
                Description = i.Description,
                Status = i.Status,
                IsSelected = selectedIds?.Contains(i.Id) ?? true,
            }).ToArray();

            // If no existing item is selected, every existing item is marked selected before the
            // new list is handed to the filter.
            if (ItemsFilter.Items.None(i => i.IsSelected))
            {
                ItemsFilter.Items.ForEach(i =>
                {
                    i.IsSelected = true;
                });
            }

            ItemsFilter.SetData(comparisons);

            if (ReportOptionsLoadedFromView)
            {
                var m = _userPreferenceStore.GetOrCreate<SubcontractorComparisonDetailsDisplayOptionsModel>(false);

                // Saved preferences are loaded without creating a fresh instance and passed
                // through the general-option migration before the excluded flag is applied.
                MigrateGeneralReportOptions(m);

                ShowExcludedSubcontractors = m.ShowExcludedSubcontractors;
            }

            // Cleared last so changes raised while loading are not treated as user edits.
            IsDirty = false;
        }

        /// <summary>
        /// Null stands for "select all". Saved ids are used only when options were loaded from a
        /// view, and a null saved list then becomes an empty array, so nothing is selected. Options
        /// loaded any other way give null, and otherwise the filter's current ticks are kept.
        /// </summary>
        private Guid[] GetSelectedItemIds()
        {
            if (ReportOptionsModel.SelectedSubcontractorIds.IsNullOrEmpty() && ItemsFilter.FilteredItems.IsNullOrEmpty())
            {
                return null;
            }

            if (ReportOptionsLoadedFromView)
            {
                return ReportOptionsModel.SelectedSubcontractorIds ?? Array.Empty<Guid>();
            }

            if (ReportOptionsLoaded)
            {
                return null;
            }

            return ItemsFilter.Items.Where(i => i.IsSelected).Select(i => i.Id).ToArray();
        }
    }
}
