/*
 * Holds the options for the subcontractor comparisons report: which comparisons to include, plus
 * the shared options kept by the base class. Report data comes in through SetData, which rebuilds
 * the selectable items in ItemsFilter and keeps earlier ticks. Any later change in ItemsFilter
 * marks the options dirty and refreshes Summary, which lists the selected items ahead of the base
 * summary lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsReportOptionsViewModel : ReportOptionsViewModel<SubcontractorComparisonsDisplayOptionsModel, SubcontractorComparisonsReportDto>
    {
        public SubcontractorComparisonsReportOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore, FormattingViewModel.Factory formattingViewModelFactory) : base(
            clientEventBroker, securityProvider, userPreferenceStore)
        {
            ItemsFilter = new(formattingViewModelFactory());
            // Any property change on the filter counts as a user edit, so the options become dirty
            // and bound views re-read Summary, which the selected items feed into.
            ItemsFilter.PropertyChanged += (s, e) =>
            {
                IsDirty = true;
                NotifyOfPropertyChange(() => Summary);
            };
        }
        
       
        
        SubcontractorComparisonSelectionViewModel itemsFilter;
        public SubcontractorComparisonSelectionViewModel ItemsFilter
        {
            get => itemsFilter;
            set
            {
                if (itemsFilter == value) return;
                itemsFilter = value;
                NotifyOfPropertyChange(nameof(ItemsFilter));
            }
        }
        /// <summary>
        /// This lazy iterator runs again on every read, and the selection summaries come before the
        /// base class lines so the chosen comparisons head the summary.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                foreach(var selection in ItemsFilter.GetSelectedItemSummaries()) yield return selection;
                foreach (var summary  in base.Summary) yield return summary;
            }
        }

        /// <summary>
        /// Rebuilds the selectable items from fresh data and keeps the earlier ticks, matched by
        /// Id. For example, if A and B were ticked and the new data holds A, B and C, only C starts
        /// unticked. If none of the old ticks match, or the data has no items, everything is ticked
        /// instead.
        /// </summary>
        public override void SetData(SubcontractorComparisonsReportDto dto)
        {
            // This is read before ItemsFilter.SetData runs, so it holds the selection as it stood
            // before this data arrived.
            var selectedComparisonIds = GetSelectedItemIds();
            var itemList = dto.SubcontractorComparisonItems.Select(i =>
            {
                return new SubcontractorComparisonSelectionModel
                {
                    Id = i.Id,
                    Name = i.Name,
                    Description = i.Description,
                    Rank = i.Rank,   
                    Status = i.Status,
                    IsSelected = selectedComparisonIds.Contains(i.Id),
                    SelectedSubcontractorName = i.SelectedSubcontractorName,
                    IndependentCostEstimateValue = i.IndependentCostEstimateTotal,
                    PercentDifference = i.PercentDifference,
                    TotalQuotedValue = i.QuotedTotal,
                    TotalSelfPerformedValue = i.SelfPerformingTotal,
                    TotalSubcontractorValue = i.Total
                };
            }).ToArray();

            //if none are selected, default to selecting everything
            if (!itemList.Any(i => i.IsSelected))
            {
                Array.ForEach(itemList, i => i.IsSelected = true);
                // ItemsFilter.SetData carries the old ticks over by Id, so those are ticked too.
                ItemsFilter.Items.ForEach(i => i.IsSelected = true);
            }
            ItemsFilter.SetData(itemList);

            // Cleared last, so freshly loaded data counts as unchanged whatever the filter flagged
            // while it was being filled.
            IsDirty = false;
        }
        
        /// <summary>
        /// The ids stored with a loaded view win over the current ticks; otherwise the ids ticked
        /// in the filter are used. A set keeps each Contains call in the rebuild cheap.
        /// </summary>
        HashSet<Guid> GetSelectedItemIds()
        {
            if (ReportOptionsLoadedFromView)
            {
                return ReportOptionsModel.SelectedSubcontractorIds.ToHashSet();
            }

            return ItemsFilter.Items.Where(i => i.IsSelected).Select(i => i.Id).ToHashSet();
        }
    }
}
