/*
 * Holds the user's choices for the subcontractor comparison details report and turns them into a
 * readable summary. When a report DTO arrives, SetData flattens every comparison's subcontractors
 * into selectable filter rows. It decides which rows start ticked from the stored ids, the
 * previous filter selection, or exclusion flags. Saved user preferences overwrite the options
 * model only when the options were loaded from a view. Changes in the filter mark the options
 * dirty and refresh Summary, and SetData clears the dirty flag once loading is done.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails
{
    public sealed class SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel :
        ReportOptionsViewModel<SubcontractorComparisonSubcontractorDetailsDisplayOptionsModel, SubcontractorComparisonSubcontractorDetailsReportDto>
    {
        /// <summary>
        /// Backing field for ItemsFilter; the constructor fills it and subscribes to it.
        /// </summary>
        private SubcontractorComparisonSubcontractorSelectionViewModel _itemsFilter;

        public SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore,
            FormattingViewModel.Factory formattingViewModelFactory)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            ItemsFilter = new SubcontractorComparisonSubcontractorSelectionViewModel(formattingViewModelFactory());
            // Any filter property change counts as a user edit, so the options become dirty and
            // the summary is re-read to reflect the new selection.
            ItemsFilter.PropertyChanged += (s, e) => { IsDirty = true; NotifyOfPropertyChange(() => Summary); };
        }

        public SubcontractorComparisonSubcontractorSelectionViewModel ItemsFilter
        {
            get => _itemsFilter;
            set
            {
                if (Equals(_itemsFilter, value))
                {
                    return;
                }

                _itemsFilter = value;
                NotifyOfPropertyChange(() => ItemsFilter);
            }
        }

        public bool ShowParentAndHeadingItems
        {
            get => ReportOptionsModel.ShowParentAndHeadingItems;
            set
            {
                if (Equals(ShowParentAndHeadingItems, value))
                {
                    return;
                }

                ReportOptionsModel.ShowParentAndHeadingItems = value;
                NotifyOfPropertyChange(() => ShowParentAndHeadingItems);
                NotifyOfPropertyChange(() => ShowParentAndHeadingItems);
            }
        }

        /// <summary>
        /// A lazy iterator, so each enumeration reads the current model; lines come in a fixed
        /// order: grouping, line visibility, optional extras, then filter selections and finally
        /// the base summary.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                yield return ReportOptionsModel.GroupingType.ToDescription();

                yield return $"{ReportOptionsModel.CostEstimateLineVisibility.ToDescription()} cost estimate lines";
                
                // Independent cost estimate line visibility only applies under subcontractor
                // grouping, so it is listed only then.
                if (ReportOptionsModel.GroupingType == Enums.SubcontractorComparisonSubcontractorDetailsDisplayGrouping.Subcontractor)
                {
                    yield return $"{ReportOptionsModel.IndependentCostEstimateLineVisibility.ToDescription()} independent cost estimate lines";
                }

                // A depth of zero means no exploding, so nothing is listed; a depth of 2 yields
                // "Explode group resources 2 deep".
                if (ReportOptionsModel.GroupResourceDepth > 0)
                {
                    yield return $"Explode group resources {ReportOptionsModel.GroupResourceDepth} deep";
                }

                // Like the independent lines, this option is listed only under subcontractor
                // grouping, even when the flag is set.
                if (ReportOptionsModel.ShowParentAndHeadingItems && ReportOptionsModel.GroupingType == Enums.SubcontractorComparisonSubcontractorDetailsDisplayGrouping.Subcontractor)
                {
                    yield return "Show parent/heading items";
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

        public override void SetData(SubcontractorComparisonSubcontractorDetailsReportDto dto)
        {
            // Maps comparison id to name so each flattened subcontractor can show its comparison's
            // name.
            var comparisonNamesById = dto.Comparisons.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
            var items = dto.Comparisons.SelectMany(c => c.Subcontractors).ToArray();
            // Runs before ItemsFilter.SetData below, so when ids come from the filter it still
            // reads the selection made before this refresh.
            var selectedIds = GetSelectedItemIds(reportOptionsLoadedFromView: ReportOptionsLoadedFromView);

            var filterSelectionModels = items.Select(i =>
            {
                var m = new SubcontractorComparisonSubcontractorSelectionModel
                {
                    Id = i.Id,
                    ComparisonId = i.ComparisonId,
                    Name = i.Name,
                    SelectedState = i.IsSelectedSubcontractor ? "Selected Subcontractor" : "Not Selected",
                    ComparisonName = comparisonNamesById.GetValueOrDefault(i.ComparisonId, string.Empty),
                    IsExcluded = i.IsExcluded,
                    IsSelected = selectedIds?.Contains(i.Id) ?? true
                };
                return m;
            }).ToArray();

            ItemsFilter.SetData(filterSelectionModels);

            // With no stored selection, or an empty one where Contains ticked nothing, every row
            // that is not excluded becomes selected, so a fresh report starts with all included
            // subcontractors.
            if (selectedIds.IsNullOrEmpty())
            {
                ItemsFilter.Items.ForEach(i => i.IsSelected = !i.IsExcluded);
            }

            ReportOptionsModel.SelectedSubcontractorIds = selectedIds;
            ReportOptionsModel.ShowParentAndHeadingItems = dto.ShowParentAndHeadingItems;

            if (ReportOptionsLoadedFromView)
            {
                // Saved preferences replace the selected ids and the flag just taken from the DTO,
                // so a view-loaded report keeps the user's stored choices.
                var displayOptionsModel = _userPreferenceStore.GetOrCreate<SubcontractorComparisonSubcontractorDetailsDisplayOptionsModel>();
                MigrateGeneralReportOptions(displayOptionsModel);
                MigrateReportOptions(displayOptionsModel);

                ShowParentAndHeadingItems = ReportOptionsModel.ShowParentAndHeadingItems;
            }
            else
            {
                ShowParentAndHeadingItems = dto.ShowParentAndHeadingItems;
            }
            // Loading data is not a user edit, so any dirty flag raised while loading is cleared
            // last.
            IsDirty = false;
        }

        /// <summary>
        /// Returns null when neither the stored ids nor the filter's filtered items have any
        /// entries. Otherwise it returns the stored ids (an empty array if none) for view-loaded
        /// options, or else the ids currently ticked in the filter.
        /// </summary>
        private Guid[] GetSelectedItemIds(bool reportOptionsLoadedFromView)
        {
            if (ReportOptionsModel.SelectedSubcontractorIds.IsNullOrEmpty() && ItemsFilter.FilteredItems.IsNullOrEmpty())
            {
                return null;
            }

            return reportOptionsLoadedFromView
                ? ReportOptionsModel.SelectedSubcontractorIds ?? []
                : ItemsFilter.Items.Where(item => item.IsSelected).Select(item => item.Id).ToArray();
        }

        /// <summary>
        /// Copies each saved display option onto the live options model; fields missing here keep
        /// their current values.
        /// </summary>
        private void MigrateReportOptions(SubcontractorComparisonSubcontractorDetailsDisplayOptionsModel displayOptionsModel)
        {
            ReportOptionsModel.SelectedSubcontractorIds = displayOptionsModel.SelectedSubcontractorIds;
            ReportOptionsModel.CostEstimateLineVisibility = displayOptionsModel.CostEstimateLineVisibility;
            ReportOptionsModel.IndependentCostEstimateLineVisibility = displayOptionsModel.IndependentCostEstimateLineVisibility;
            ReportOptionsModel.GroupResourceDepth = displayOptionsModel.GroupResourceDepth;
            ReportOptionsModel.GroupingType = displayOptionsModel.GroupingType;
            ReportOptionsModel.ShowParentAndHeadingItems = displayOptionsModel.ShowParentAndHeadingItems;
        }
    }
}
