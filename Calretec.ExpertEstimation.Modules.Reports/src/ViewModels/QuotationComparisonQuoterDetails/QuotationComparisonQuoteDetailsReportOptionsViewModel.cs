/*
 * Holds the options for the quotation comparison quoter details report: a comparison picker headed
 * by an all-comparisons entry with an empty id, and a checkable list of quoters filtered by that
 * pick. SetData rebuilds both lists from each loaded report DTO. It keeps one QuoterViewModel per
 * quoter id across loads in _availableQuotes, so existing selections survive a reload. Choosing a
 * comparison refills Quoters from that cache, and the selected ids are written back to
 * ReportOptionsModel for the next request. A re-entrancy flag stops the tri-state select-all value
 * and the individual checkboxes from driving each other in a loop.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonQuoterDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails
{
    public class QuotationComparisonQuoteDetailsReportOptionsViewModel : ReportOptionsViewModel<QuotationComparisonQuoterDetailsReportOptionsModel, QuotationComparisonsQuoteDetailsReportDto>
    {
        /// <summary>
        /// Shows only the quoters of the selected comparison, drawn from _availableQuotes. The same
        /// instances are shared, so checking an item here changes the cached selection too.
        /// </summary>
        public BindableCollectionEx<QuoterViewModel> Quoters { get; } = new BindableCollectionEx<QuoterViewModel>(true);
         
         public QuotationComparisonQuoteDetailsReportOptionsViewModel(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore) :
            base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            // Every item change, such as toggling a checkbox, marks the options dirty and
            // recomputes AreAllQuotersSelected.
            Quoters.ItemChanged += QuotersItemChanged;
        }

        #region Properties

        private bool? all;
        /// <summary>
        /// Tri-state select-all value, where null stands for a selection that is neither all nor
        /// none. MarkDirty reacts to changes of this property and pushes the value to the listed
        /// quoters.
        /// </summary>
        public bool? AreAllQuotersSelected
        {
            get => all;
            set
            {
                if (all == value)
                    return;

                all = value;
                NotifyOfPropertyChange(() => AreAllQuotersSelected);
            }
        }
        
        private ComparisonViewModel _selectedComparison;

        public ComparisonViewModel SelectedComparison
        {
            get => _selectedComparison;
            set
            {
                if (_selectedComparison == value)
                    return;

                _selectedComparison = value;
                NotifyOfPropertyChange(() => SelectedComparison);

                // A null pick is stored as Guid.Empty, the same id as the all-comparisons entry,
                // so both mean all comparisons.
                ReportOptionsModel.SelectedQuotationComparisonId = _selectedComparison?.Id ?? Guid.Empty;

                // Each new pick refills Quoters and resets individual checks, except while SetData
                // is running.
                PopulateQuoters();
            }
        }

        public BindableCollection<ComparisonViewModel> Comparisons { get; } = new BindableCollection<ComparisonViewModel>();

        /// <summary>
        /// Cache of every quoter offered by the last loaded report, across all comparisons. Entries
        /// are updated in place rather than recreated, so their IsSelected state persists between
        /// loads.
        /// </summary>
        private readonly List<QuoterViewModel> _availableQuotes = [];
        private bool _quotersSelectionUpdating;
        /// <summary>
        /// True only while SetData runs, so PopulateQuoters keeps the selections carried by the
        /// cache instead of clearing them.
        /// </summary>
        private bool _settingData;

        public override IEnumerable<string> Summary
        {
            get
            {
                // The first line describes the comparison filter. The all entry is recognised by
                // its display name as well as by a null pick.
                if (Comparisons.None())
                {
                    yield return Resources.NoComparisonsMessage;
                }
                else if (SelectedComparison == null || SelectedComparison.Name == Resources.ShowAllComparisonsMessage)
                {
                    yield return Resources.ShowAllComparisonsMessage;
                }
                else
                {
                    yield return $"{SelectedComparison.Name} selected";
                }


                if (Quoters.None())
                {
                    yield return Resources.NoQuotersSelectedMessage;
                }
                else if (Quoters.All(q => !q.IsSelected))
                {
                    yield return Resources.NoQuotersSelectedMessage;
                }
                else
                {
                    // Selected quoters are grouped by comparison. For example, two picked from
                    // comparison A and one from B give "Showing 2 quotations from A." and "Showing
                    // 1 quotations from B."; picks from a single comparison are listed by name
                    // instead. This branch is reached only when at least one quoter is selected,
                    // so First() always has a group.
                    var filtered = Quoters.Where((q) => q.IsSelected).GroupBy((q) => q.ComparisonName).ToArray();
                    if (filtered.Length > 1)
                    {
                        foreach (var group in filtered)
                        {
                            yield return $"Showing {group.Count()} quotations from {group.Key}.";
                        }
                    }
                    else
                    {
                        foreach (var quoter in filtered.First())
                        {
                            yield return $"Showing {quoter.DisplayName}.";
                        }
                    }
                    
                }

                // The sort line and the base-class lines always follow the quoter lines.
                yield return
                    $"Sort Comparison by {ReportOptionsModel.SortResultsBy.ToDescription()}";

                foreach (var item in base.Summary)
                {
                    yield return item;
                }
            }
        }

        protected override void AfterReportModelRestoredFromUserSettings()
        {
            // Stored quoter ids are cleared as well, so the first load does not send a quoter
            // filter taken from settings.
            ReportOptionsModel.SelectedQuoterIds = [];
            // User settings are shared across projects, so a stored comparison id may be unknown
            // here and would make the server throw; start from all comparisons instead.
            ReportOptionsModel.SelectedQuotationComparisonId = Guid.Empty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by the report view model after each query, with the returned DTO and the
        /// comparison id that was requested. The all-comparisons entry always comes first. One more
        /// entry is added per distinct QuotationComparisonId among the available quoters, named
        /// from the first quoter in that group.
        /// </summary>
        public void SetData(QuotationComparisonsQuoteDetailsReportDto dto, Guid? selectedComparisonId)
        {
            _settingData = true;
            
            var comparisons = new List<ComparisonViewModel>
            {
                new() { Id = Guid.Empty, Name = Resources.ShowAllComparisonsMessage }
            };
            
            if (dto.AvailableQuoters != null)
            {
                // Ids of quoters that appear in the returned report's comparisons. New cache
                // entries are created with this membership, while existing entries keep their
                // current state.
                var quotersIncludedInReport = dto.Comparisons.SelectMany((comparison) => comparison.Quoters.Select((quoter) => quoter.Id) )
                    .ToArray();
                
                UpdateAvailableQuoters(dto.AvailableQuoters, quotersIncludedInReport);

                comparisons.AddRange(dto.AvailableQuoters
                    .GroupBy(c => c.QuotationComparisonId)
                    .Select(c => new ComparisonViewModel
                    {
                        Id = c.Key,
                        Name = c.First().QuotationComparisonName
                    }));
            }
            else
            {
                // With no available quoters, the cache is emptied so the following PopulateQuoters
                // lists none.
                _availableQuotes.Clear();
            }
            
            Comparisons.AddRangeWithClear(comparisons);
            
            // An id that is not listed yields null, which the setter stores as Guid.Empty and
            // treats like the all entry. The setter's PopulateQuoters runs while _settingData is
            // still true.
            SelectedComparison = Comparisons.FirstOrDefault(comparison => comparison.Id == (selectedComparisonId ?? Guid.Empty));

            if (ReportOptionsLoadedFromView)
            {
                var model =
                    _userPreferenceStore.GetOrCreate<QuotationComparisonQuoterDetailsReportOptionsModel>(false);
                
                MigrateGeneralReportOptions(model);
            }

            // Taken from the whole cache rather than Quoters, so checked quoters of comparisons
            // not currently shown are still sent.
            ReportOptionsModel.SelectedQuoterIds = _availableQuotes.Where(q => q.IsSelected).Select(q => q.Id).ToArray();
            
            _settingData = false;
        }

        private void UpdateAvailableQuoters(IEnumerable<QuoterSummaryDto> availableQuoterDtos, Guid[] quotersIncludedInReport)
        {
            // Lookup of the incoming quoters by QuoterId, used to drop, rename and add cache
            // entries in three passes.
            var quotersById = availableQuoterDtos.ToDictionaryWithCapacity(aq => aq.QuoterId);
            
            _availableQuotes.Remove(q => !quotersById.ContainsKey(q.Id));
            
            // Update names that change when base quote names are updated
            foreach (var quote in _availableQuotes.Where(q => quotersById.ContainsKey(q.Id) && q.QuoterName != quotersById[q.Id].QuoterName))
            {
                quote.QuoterName = quotersById[quote.Id].QuoterName;
            }

            // Only ids missing from the cache get new view models. For example, if the cache holds
            // X and Y and the DTO lists Y and Z, then X is removed, Y keeps its selection and Z is
            // added.
            var newQuotes = quotersById.Values
                .Where(q => _availableQuotes.None(aq => aq.Id == q.QuoterId))
                .Select(q => new QuoterViewModel(q, quotersIncludedInReport.Contains(q.QuoterId)));
            _availableQuotes.AddRange(newQuotes);
        }

        private void PopulateQuoters()
        {
            Quoters.Clear();
            
            // Don't clear selection when setting data from view. If it does report options aren't restored
            if (_settingData is false)
            {
                foreach (var quote in _availableQuotes)
                    quote.IsSelected = false;
            }
                
            // Guid.Empty is the all-comparisons entry, so a null or all pick shows every cached
            // quoter.
            if (SelectedComparison == null || SelectedComparison.Id == Guid.Empty)
                Quoters.AddRange(_availableQuotes.ToArray());
            else
                Quoters.AddRange(_availableQuotes.Where(q => q.ComparisonId == SelectedComparison.Id).ToArray());

            // Runs under the guard, so setting AreAllQuotersSelected here cannot make MarkDirty
            // overwrite the individual selections just shown.
            UpdateQuotersSelection(() =>
            {
                // Update All Quoters Selected
                AreAllQuotersSelected = Quoters.TristateAll(item => item.IsSelected);
            });
            
            
            NotifyOfPropertyChange(() => Quoters);
        }

        /// <summary>
        /// A change to AreAllQuotersSelected made outside the guard applies its value to every
        /// listed quoter. Null becomes false, so a mixed state clears all checks. While the guard
        /// is held, each item's change handler still marks the options dirty but skips recomputing
        /// the select-all value.
        /// </summary>
        protected override void MarkDirty(string propertyName)
        {
            base.MarkDirty(propertyName);

            if (propertyName != nameof(AreAllQuotersSelected)) return;
            if (Quoters is null) return;

            UpdateQuotersSelection(() =>
            {
                Quoters.UpdateThenRefresh(quoters => quoters.ForEach(item => item.IsSelected = AreAllQuotersSelected.GetValueOrDefault()));    
            });
        }

        private void QuotersItemChanged(object sender, NotifyCollectionItemChangeEventArgs<QuoterViewModel> e)
        {
            SetDirty();
            // Update All Quoters Selected
            UpdateQuotersSelection(() =>
            {
                AreAllQuotersSelected = Quoters.TristateAll(item => item.IsSelected);
            });
        }

        /// <summary>
        /// Runs the action unless another call is already in progress. Nested calls are dropped,
        /// not queued.
        /// </summary>
        private void UpdateQuotersSelection(Action action)
        {
            if(_quotersSelectionUpdating) return;
            _quotersSelectionUpdating = true;
            
            action.Invoke();

            _quotersSelectionUpdating = false;
        }

        #endregion
    }
}
