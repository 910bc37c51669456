/*
 * Backs the comparison picker for the quotation comparison details report options. SetData turns
 * the DTO's id-to-name map into Comparisons, with a show-all entry first, and then restores the
 * saved selection by matching its Id against that list. GetComparison rebuilds the saved selection
 * from ReportOptionsModel only once ReportOptionsLoadedFromView is true. Summary puts one line
 * about the comparison choice ahead of the base class's summary lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails
{
    public class QuotationComparisonDetailsReportOptionsViewModel : ReportOptionsViewModel<QuotationComparisonDetailsReportDisplayOptionsModel, QuotationComparisonsDetailsReportDto>
    {
        private ComparisonViewModel _selectedComparison;
        private IEnumerable<ComparisonViewModel> _comparisons;

        public QuotationComparisonDetailsReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
        }

        public ComparisonViewModel SelectedComparison
        {
            get => _selectedComparison;
            set
            {
                // Both setters skip the change notification when the new value is == the old one,
                // so assigning the same instance raises nothing.
                if (_selectedComparison == value) return;

                _selectedComparison = value;
                NotifyOfPropertyChange();
            }
        }

        public IEnumerable<ComparisonViewModel> Comparisons
        {
            get => _comparisons;
            set
            {
                if (_comparisons == value) return;

                _comparisons = value;
                NotifyOfPropertyChange();
            }
        }

        public override IEnumerable<string> Summary
        {
            get
            {
                // SetData always adds the show-all entry, so after it runs this check is false
                // even when the DTO holds no comparisons.
                if (!Comparisons.Any())
                {
                    yield return Resources.NoComparisonsMessage;
                }
                else
                {
                    if (SelectedComparison == null)
                    {
                        yield return Resources.ShowAllComparisonsMessage;
                    }
                    else
                    {
                        // For example, a selected comparison named Phase 2 yields the line "Phase
                        // 2 selected".
                        yield return SelectedComparison.Name + " selected";
                    }
                }

                foreach (var summaryData in base.Summary)
                {
                    yield return summaryData;
                }
            }
        }

        public override void SetData(QuotationComparisonsDetailsReportDto dto)
        {
            // The show-all entry uses Guid.Empty as its Id, so a saved Id equal to Guid.Empty
            // would match it in the lookup below.
            var comparisons = new List<ComparisonViewModel> { new ComparisonViewModel { Id = Guid.Empty, Name = Resources.ShowAllComparisonsMessage } };
            comparisons.AddRange(dto.ComparisonNamesById.Select(kvp => new ComparisonViewModel{ Id = kvp.Key, Name = kvp.Value}));

            Comparisons = comparisons.ToArray();

            // GetComparison returns a new object rather than a list item, and it returns null
            // until options are loaded from the view; the method also stops at that same point.
            SelectedComparison = GetComparison();

            if (!ReportOptionsLoadedFromView)
            {
                return;
            }

            // Replaces that new object with the list entry that has the same Id, so the selection
            // is one of the Comparisons items; if no entry matches, it becomes null.
            SelectedComparison = Comparisons.FirstOrDefault(s => s != null && s.Id == GetComparison()?.Id);

            var model = _userPreferenceStore.GetOrCreate<QuotationComparisonDetailsReportDisplayOptionsModel>(false);

            MigrateGeneralReportOptions(model);
        }

        public ComparisonViewModel GetComparison()
        {
            // Returns null if IsNull holds for either saved value, or if options have not yet been
            // loaded from the view.
            if (ReportOptionsModel.SelectedQuoterId.IsNull() || ReportOptionsModel.SelectedQuotationComparisonName.IsNull())
            {
                return null;
            }

            if (!ReportOptionsLoadedFromView)
            {
                return null;
            }

            return new ComparisonViewModel
            {
                Id = ReportOptionsModel.SelectedQuoterId,
                Name = ReportOptionsModel.SelectedQuotationComparisonName,
            };
        }

    }
}
