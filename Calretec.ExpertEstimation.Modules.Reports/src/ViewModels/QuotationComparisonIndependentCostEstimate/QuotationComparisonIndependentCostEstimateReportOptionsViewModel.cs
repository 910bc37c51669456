/*
 * Backs the options panel of the independent cost estimate quotation comparison report, keeping a
 * comparison picker, a quoter checklist and a unit checklist in step with ReportOptionsModel.
 * SetData must run first: it caches the report DTO, builds the full quoter list and the comparison
 * entries, then picks a comparison, which fills the visible quoters and syncs their IDs. Each
 * change to the quoter selection rebuilds the unit checklist from the cached DTO, because the
 * units offered depend on which quoters' resources are in play. A reentry flag stops the
 * select-all box and per-item changes from driving each other in a loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Services;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate
{
    public class QuotationComparisonIndependentCostEstimateReportOptionsViewModel : ReportOptionsViewModel<QuotationComparisonIndependentCostEstimateReportDisplayOptionsModel, QuotationComparisonsIndependentCostEstimateReportDto>
    {
        /// <summary>
        /// Set through SelectedComparison, whose setter repopulates the visible quoters.
        /// </summary>
        private ComparisonViewModel _selectedComparison;
        /// <summary>
        /// Select-all box state; null is the mixed state.
        /// </summary>
        private bool? _areAllQuotersSelected;
        /// <summary>
        /// Reentry guard for UpdateQuotersSelection, true only while its action runs.
        /// </summary>
        private bool _quotersSelectionUpdating;
        /// <summary>
        /// Every quoter from the last SetData across all comparisons; AvailableQuoters holds only
        /// those shown for the selected comparison.
        /// </summary>
        private readonly List<QuoterViewModel> _availableQuotes = new();
        /// <summary>
        /// True only during SetData, so PopulateQuoters keeps the restored selection flags instead
        /// of selecting everyone.
        /// </summary>
        private bool _settingData;
        /// <summary>
        /// Last DTO given to SetData, kept so units can be recomputed when the quoter selection
        /// changes.
        /// </summary>
        private QuotationComparisonsIndependentCostEstimateReportDto? _cachedDto;
        private GroupItemSelectionModel _unitsToSummarise;

        public BindableCollection<ComparisonViewModel> Comparisons { get; } = new();
        public BindableCollectionEx<QuoterViewModel> AvailableQuoters { get; } = new(true);

        public QuotationComparisonIndependentCostEstimateReportOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore) : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            // Per-item changes, such as ticking a quoter, reach QuotersItemChanged, which
            // recomputes the select-all state and the units.
            AvailableQuoters.ItemChanged += QuotersItemChanged;
            UnitsToSummarise = new GroupItemSelectionModel();
            UnitsToSummarise.DirtyChanged += UnitsToSummariseItemChanged;
        }

        /// <summary>
        /// Copies the ticked unit names into the report options whenever the unit checklist reports
        /// a change.
        /// </summary>
        private void UnitsToSummariseItemChanged(object sender, EventArgs e)
        {
            ReportOptionsModel.SelectedUnits = UnitsToSummarise.SelectedItemNames.ToList();
            SetDirty();
        }

        public GroupItemSelectionModel UnitsToSummarise
        {
            get => _unitsToSummarise;
            set
            {
                if (_unitsToSummarise == value)
                {
                    return;
                }
                _unitsToSummarise = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Setting this from the UI pushes the value to every visible quoter; a null value resolves
        /// to false through GetValueOrDefault, so every quoter is unticked. When PopulateQuoters or
        /// QuotersItemChanged set it inside UpdateQuotersSelection, the nested call returns at
        /// once, so a recomputed mixed state never overwrites the individual ticks.
        /// </summary>
        public bool? AreAllQuotersSelected
        {
            get => _areAllQuotersSelected;
            set
            {
                if (Nullable.Equals(_areAllQuotersSelected, value))
                {
                    return;
                }
                _areAllQuotersSelected = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(() => AreAllQuotersSelected);
                UpdateQuotersSelection(() =>
                {
                    AvailableQuoters.UpdateThenRefresh(q =>
                    {
                        q.ToList().ForEach(item => item.IsSelected = value.GetValueOrDefault());
                    });
                    SyncSelectedQuotersToModel();
                });
                SetDirty();
            }
        }

        public ComparisonViewModel SelectedComparison
        {
            get => _selectedComparison;
            set
            {
                if (_selectedComparison == value)
                {
                    return;
                }
                _selectedComparison = value;
                NotifyOfPropertyChange();
                // No selection is stored as Guid.Empty, the same ID as the all-comparisons entry.
                ReportOptionsModel.SelectedComparisonId = _selectedComparison?.Id ?? Guid.Empty;
                // Order matters: the visible quoters must be rebuilt before their IDs are written
                // to the model and the units recomputed.
                PopulateQuoters();
                SyncSelectedQuotersToModel();
            }
        }
        
        /// <summary>
        /// With no cached DTO or no ticked quoter, there are no units to offer. SelectedUnits
        /// becomes an empty list, not null, so the next ExtractAndLoadUnitItems treats it as an
        /// explicit choice and loads every unit unticked rather than all ticked.
        /// </summary>
        private void RefreshUnitsForCurrentSelection()
        {
            if (_cachedDto == null || AvailableQuoters.None(q => q.IsSelected))
            {
                UnitsToSummarise.Load(Array.Empty<ItemSelectionModel>());
                ReportOptionsModel.SelectedUnits = new List<string>();
                return;
            }
            ExtractAndLoadUnitItems(_cachedDto);
        }
        
        private void SyncSelectedQuotersToModel()
        {
            ReportOptionsModel.SelectedQuoterIds = AvailableQuoters.Where(q => q.IsSelected)
                                                                   .Select(q => q.Id)
                                                                   .ToArray();

            RefreshUnitsForCurrentSelection();
        }

        private void PopulateQuoters()
        {
            // Clears the visible list each time; the full list in _availableQuotes is kept.
            AvailableQuoters.Clear();
            if (!_settingData)
            {
                // Initially, all Quoters are selected. Afterwards, the user can change.
                foreach (var q in _availableQuotes)
                {
                    q.IsSelected = true;
                }
            }
            // The all-comparisons entry has Guid.Empty as its ID, so choosing it shows every
            // quoter.
            if (SelectedComparison is null || SelectedComparison.Id == Guid.Empty)
            {
                AvailableQuoters.AddRange(_availableQuotes.ToArray());
            }
            else
            {
                AvailableQuoters.AddRange(_availableQuotes.Where(q => q.ComparisonId == SelectedComparison.Id).ToArray());
            }
            // Recomputes the select-all box from the current ticks, running inside the guard so
            // its setter does not push the value back to the items.
            UpdateQuotersSelection(() =>
            {
                AreAllQuotersSelected = AvailableQuoters.TristateAll(item => item.IsSelected);
            });
            NotifyOfPropertyChange(() => AvailableQuoters);
            SetDirty();
        }

        private void QuotersItemChanged(object sender, NotifyCollectionItemChangeEventArgs<QuoterViewModel> e)
        {
            SetDirty();
            UpdateQuotersSelection(() =>
            {
                AreAllQuotersSelected = AvailableQuoters.TristateAll(item => item.IsSelected);
            });
            RefreshUnitsForCurrentSelection();
        }

        /// <summary>
        /// Runs the action once unless a call is already in progress. Afterwards it writes the
        /// ticked visible quoters' IDs to the model, so callers get that sync whenever the action
        /// runs. The flag is reset only after the action returns normally.
        /// </summary>
        private void UpdateQuotersSelection(Action action)
        {
            if (_quotersSelectionUpdating)
            {
                return;
            }
            _quotersSelectionUpdating = true;
            
            action.Invoke();
            ReportOptionsModel.SelectedQuoterIds = AvailableQuoters.Where(q => q.IsSelected).Select(q => q.Id).ToArray();
            
            _quotersSelectionUpdating = false;
        }

        public override IEnumerable<string> Summary
        {
            get
            {
                // Only SetData fills Comparisons in this class and it always adds the
                // all-comparisons entry, so this message shows before data has been set.
                if (Comparisons.None())
                {
                    yield return Properties.Resources.NoComparisonsMessage;
                    yield break;
                }
                if (SelectedComparison is null || SelectedComparison.Name == Properties.Resources.ShowAllComparisonsMessage)
                {
                    yield return Properties.Resources.ShowAllComparisonsMessage;
                }
                else
                {
                    yield return SelectedComparison.Name + " selected";
                }
                if (AvailableQuoters.None() || AvailableQuoters.All(q => !q.IsSelected))
                {
                    yield return Properties.Resources.NoQuotersSelectedMessage;
                }
                else
                {
                    var groups = AvailableQuoters.Where(q => q.IsSelected).GroupBy(q => q.ComparisonName).ToArray();
                    // When all ticked quoters share one comparison, each is named. Otherwise there
                    // is one count per comparison: two from X and three from Y give "Showing 2
                    // quotations from X." and "Showing 3 quotations from Y."
                    if (groups.Length == 1)
                    {
                        foreach (var q in groups.First())
                        {
                            yield return "Showing " + q.DisplayName + ".";
                        }
                    }
                    else
                    {
                        foreach (var grp in groups)
                        {
                            yield return $"Showing {grp.Count()} quotations from {grp.Key}.";
                        }
                    }
                }
                yield return "Cost estimate lines: " + ReportOptionsModel.CostEstimateLineVisibility.ToDescription();
                if (ReportOptionsModel.ShowResourceList)
                {
                    yield return "Showing resource list.";
                }
                if (ReportOptionsModel.ShowDefineValue)
                {
                    yield return "Showing define values.";
                }

                if (ReportOptionsModel.GroupResourceDepth > 0)
                {
                    yield return $"Exploding group resources to depth {ReportOptionsModel.GroupResourceDepth}.";
                }

                // For example, three ticked out of five gives "3/5 units selected for summary."
                if (UnitsToSummarise?.Items.Any() == true)
                {
                    var selectedUnitsCount = UnitsToSummarise.Items.Count(i => i.IsSelected);
                    yield return $"{selectedUnitsCount}/{UnitsToSummarise.Items.Count} units selected for summary.";
                }

                
                // Base class lines come last, after the lines for this report.
                foreach (var s in base.Summary)
                {
                    yield return s;
                }
            }
        }

        public override void SetData(QuotationComparisonsIndependentCostEstimateReportDto dto)
        {
            _settingData = true;
            _cachedDto = dto;
            // Units are loaded before the quoters are rebuilt, so they use the quoter IDs already
            // in the model; a null list there means every quoter in the DTO.
            ExtractAndLoadUnitItems(dto);
            
            // Set default value now, so can say all selected
            ReportOptionsModel.SelectedUnits = UnitsToSummarise.SelectedItemNames.ToList();
            // Synthetic first entry standing for all comparisons; its Guid.Empty ID is what
            // PopulateQuoters tests.
            var allComparisonsViewModel = new ComparisonViewModel { Id = Guid.Empty, Name = Properties.Resources.ShowAllComparisonsMessage };
            var comparisons = new List<ComparisonViewModel> { allComparisonsViewModel };
            if (dto.AvailableQuoters != null)
            {
                // A null list means no saved selection, for example after
                // AfterReportModelRestoredFromUserSettings; quoters present in the report DTO are
                // then the ones ticked.
                if (ReportOptionsModel.SelectedQuoterIds == null)
                {
                    // Set default value now, so can say all selected.
                    // These are the quoters actually reflected in the report
                    var reportedQuoterIds = dto.Comparisons.SelectMany( comparison => comparison.Quoters.Select(quoter => quoter.Id)).ToArray();
                    UpdateAvailableQuoters(dto.AvailableQuoters, reportedQuoterIds);
                }
                else
                {
                    var selectedQuoterIds = ReportOptionsModel.SelectedQuoterIds ?? Array.Empty<Guid>();
                    UpdateAvailableQuoters(dto.AvailableQuoters, selectedQuoterIds);
                }
                // One entry per distinct QuotationComparisonId, named from the first quoter in
                // that group.
                comparisons.AddRange(dto.AvailableQuoters.GroupBy(q => q.QuotationComparisonId)
                                                         .Select(g => new ComparisonViewModel { Id = g.Key, Name = g.First().QuotationComparisonName }));
            }
            Comparisons.AddRangeWithClear(comparisons);
            // Falls back to the all-comparisons entry when the stored comparison ID is absent from
            // this data.
            SelectedComparison = Comparisons.FirstOrDefault(c => c.Id == ReportOptionsModel.SelectedComparisonId) ?? allComparisonsViewModel;
            if (ReportOptionsLoadedFromView)
            {
                // Display options come from stored user preferences, applied through
                // MigrateGeneralReportOptions before selected fields are copied.
                var model = _userPreferenceStore.GetOrCreate<QuotationComparisonIndependentCostEstimateReportDisplayOptionsModel>(false);
                MigrateGeneralReportOptions(model);
                ReportOptionsModel.GroupResourceDepth = model.GroupResourceDepth;
                ReportOptionsModel.CostEstimateLineVisibility = model.CostEstimateLineVisibility;
                ReportOptionsModel.SubstituteLineResourceDescription = model.SubstituteLineResourceDescription;
                ReportOptionsModel.ShowResourceList = model.ShowResourceList;
                ReportOptionsModel.ShowDefineValue = model.ShowDefineValue;
                ReportOptionsModel.SelectedUnits = UnitsToSummarise.SelectedItemNames.ToList();
            }
            
            // Taken from the full quoter list, not only those visible for the selected comparison,
            // and it replaces the value written by the SelectedComparison setter above.
            ReportOptionsModel.SelectedQuoterIds = _availableQuotes.Where(q => q.IsSelected)
                                                                   .Select(q => q.Id)
                                                                   .ToArray();
            
            _settingData = false;
        }

        /// <summary>
        /// Finds units for the summary checklist. Resource names come from the ticked quoters'
        /// resource lists, or from all quoters when the ID list is null; those names are matched
        /// against dto.Resources to collect distinct non-blank units. For example, with only quoter
        /// A ticked and its resources Concrete (m3) and Rebar (t), the units are m3 and t. An empty
        /// ID list, unlike null, yields no units.
        /// </summary>
        private void ExtractAndLoadUnitItems(QuotationComparisonsIndependentCostEstimateReportDto dto)
        {
            // Resources that belong to the report (quoters are filtered)
            var resourcesReported = dto.Resources;
            // Quoters filtered to report
            var selectedQuoterIds = ReportOptionsModel.SelectedQuoterIds?.ToHashSet();
            // The names of all the quoter resources in the report
            var reportedQuoterResourceNames =
                dto.Comparisons
                   .SelectMany(c => c.Quoters)
                   .Where(q => selectedQuoterIds == null || selectedQuoterIds.Contains(q.Id))
                   .SelectMany(q => q.ResourceList)
                   .Select(r => r.Name)
                   .Where(name => !string.IsNullOrWhiteSpace(name))
                   .Distinct()
                   .ToArray();
            
            var unitsForIncludedResources =
                resourcesReported.Where(r => reportedQuoterResourceNames.Contains(r.ResourceName))
                                 .Select(r => r.Unit)
                                 .Where(u => !string.IsNullOrWhiteSpace(u))
                                 .Distinct()
                                 .ToArray();

            // A null SelectedUnits ticks every unit; otherwise only listed names are ticked, so
            // with [t] saved only t is ticked.
            var selectedUnits = ReportOptionsModel.SelectedUnits ?? new List<string>();
            var items = unitsForIncludedResources.Select(unitName => new ItemSelectionModel()
            {
                Id = Guid.Empty,
                Name = unitName,
                IsSelected = ReportOptionsModel.SelectedUnits == null || selectedUnits.Contains(unitName)
            }).ToArray();

            // Seeds the model with all unit names on the first load, so a later summary can report
            // all of them as chosen.
            if (ReportOptionsModel.SelectedUnits == null)
            {
                ReportOptionsModel.SelectedUnits = items.Select(i => i.Name).ToList();
            }
            UnitsToSummarise.Load(items);
        }
        
        /// <summary>
        /// Clears the data-dependent selections restored from preferences; null makes SetData and
        /// ExtractAndLoadUnitItems fall back to selecting all.
        /// </summary>
        protected override void AfterReportModelRestoredFromUserSettings()
        {
            ReportOptionsModel.SelectedComparisonId = Guid.Empty;
            ReportOptionsModel.SelectedQuoterIds = null;
            ReportOptionsModel.SelectedUnits = null;
        }

        /// <summary>
        /// Rebuilds the full quoter list from the DTOs, ticking those whose QuoterId is in
        /// selectedIds; a null list leaves every quoter unticked.
        /// </summary>
        private void UpdateAvailableQuoters(IEnumerable<QuoterSummaryDto> availableQuoterDtos, Guid[]? selectedIds = null)
        {
            var selectedSet = selectedIds?.ToHashSet() ?? new HashSet<Guid>();
            _availableQuotes.Clear();
            
            foreach (var a in availableQuoterDtos)
            {
                var selected = selectedSet.Contains(a.QuoterId);
                var q = new QuoterViewModel(a, selected);
                _availableQuotes.Add(q);
            }
        }
    }
}
