/*
 * Holds the option state for the take-off calculations report: which take-off sets are included,
 * and the summary text that describes that choice. A selection child view model drives this state.
 * Any change on it marks the options dirty, refreshes the summary and copies the chosen ids into
 * the stored options model, which the report's data request later reads. SetData is called with
 * each freshly loaded dto. It rebuilds the set list and the selection items, and carries the
 * earlier selection over by id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.TakeOff;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations
{
    public class TakeOffCalculationsReportOptionsViewModel : ReportOptionsViewModel<TakeOffCalculationReportDisplayOptionsModel, TakeOffCalculationsReportDto>
    {
        /// <summary>
        /// Full list of sets from the last SetData. Readers see it only through TakeOffSets, which
        /// filters it by the current selection.
        /// </summary>
        private readonly List<TakeOffSetViewModel> _takeOffSets = [];
        private TakeOffSetsSelectionViewModel _itemsFilter;

        public TakeOffCalculationsReportOptionsViewModel(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            ItemsFilter = new TakeOffSetsSelectionViewModel();
            // The handler runs on any property of the filter without checking which one changed.
            // It keeps SelectedTakeOffSetIds in step with the selection, so the next data request
            // and the saved options see the change. It is attached only to the instance created
            // here.
            ItemsFilter.PropertyChanged += (_, _) =>
            {
                IsDirty = true;
                NotifyOfPropertyChange(() => Summary);
                ReportOptionsModel.SelectedTakeOffSetIds = ItemsFilter.SelectedItems.Select(i => i.Id).ToArray();
            };
        }

        public TakeOffSetsSelectionViewModel ItemsFilter
        {
            get => _itemsFilter;
            set
            {
                if (ReferenceEquals(_itemsFilter, value))
                    return;
                _itemsFilter = value;
                // TakeOffSets is raised too, because its getter filters by this object's
                // selection, so a new filter changes its contents.
                NotifyOfPropertyChange(nameof(TakeOffSets));
                NotifyOfPropertyChange(nameof(ItemsFilter));
            }
        }

        public override IEnumerable<string> Summary
        {
            get
            {
                // There are three cases: no sets at all, everything selected, or a partial
                // selection listed one name per line. For example, items A and B with only B
                // selected yield "Selected Items:\r\nB". The base class's lines always follow.
                if (TakeOffSets.IsNullOrEmpty() && ItemsFilter.Items.IsNullOrEmpty())
                {
                    yield return Resources.NoTakeOffSetsMessage;
                }
                else if (ItemsFilter.Items.All(i => i.IsSelected))
                {
                    yield return Resources.ShowAllTakeOffSetsMessage;
                }
                else
                {
                    var selectedItems = string.Join("\r\n", ItemsFilter.SelectedItems.Select(i => i.Name));
                    yield return "Selected Items:\r\n" + selectedItems;
                }

                foreach (var line in base.Summary)
                    yield return line;
            }
        }

        public IEnumerable<TakeOffSetViewModel> TakeOffSets
        {
            // Builds a new array on every read, keeping the stored sets whose Id is currently
            // selected. With nothing selected it is empty even when sets exist.
            get => _takeOffSets.Where(to => ItemsFilter.SelectedItems.Select(i => i.Id).Contains(to.Id)).ToArray();
            set
            {
                _takeOffSets.Clear();
                _takeOffSets.AddRange(value);
                NotifyOfPropertyChange(nameof(TakeOffSets));
            }
        }

        public override void SetData(TakeOffCalculationsReportDto dto)
        {
            // Read before ItemsFilter.SetData below replaces the items, because after that the old
            // selection can no longer be recovered.
            var previouslySelectedIds = GetSelectedTakeOffSetIds();
            var takeOffSets = new List<TakeOffSetViewModel>();
            takeOffSets.AddRange(dto.TakeOffSetsById.Select(kvp => new TakeOffSetViewModel
            {
                Id = kvp.Key,
                Name = kvp.Value.Name,
                Description = kvp.Value.Description,
                Reference = kvp.Value.ReferenceName
            }));
            TakeOffSets = takeOffSets.ToArray();
            // Every item starts unselected, and the loop below then reapplies the earlier
            // selection by id.
            ItemsFilter.SetData(takeOffSets.Select(tos => new TakeOffSetSelectionModel(tos, false))
                .ToArray());
            foreach (var tos in ItemsFilter.Items)
            {
                // Sets absent from the previous selection, including newly added ones, stay
                // unselected; a null previous selection selects everything.
                tos.IsSelected = previouslySelectedIds?.Contains(tos.Id) ?? true;
            }

            // When the options were loaded from a view, the display options kept in the user
            // preference store are read and handed to the base class's migration step.
            if (ReportOptionsLoadedFromView)
            {
                var reportQueryOptions =
                    _userPreferenceStore.GetOrCreate<TakeOffCalculationReportDisplayOptionsModel>(false);
                MigrateGeneralReportOptions(reportQueryOptions);
            }
        }

        private Guid[] GetSelectedTakeOffSetIds()
        {
            // Null means nothing was ever selected in either place, which SetData treats as select
            // all.
            if (ReportOptionsModel.SelectedTakeOffSetIds.IsNullOrEmpty() &&
                ItemsFilter.SelectedItems.IsNullOrEmpty())
                return null;
            // A loaded view's stored ids take precedence over the live filter; otherwise the
            // filter's current selection is used.
            return ReportOptionsLoadedFromView
                ? ReportOptionsModel.SelectedTakeOffSetIds
                : ItemsFilter.SelectedItems?.Select(i => i.Id).ToArray();
        }
    }
}
