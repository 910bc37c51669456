/*
 * Holds the project summary report's options for metrics, units, carbon factors and signatures,
 * and builds a readable list of the options that are on. SetData fetches the metrics through a
 * client request on the event broker and keeps any metric ids that were already selected. It then
 * loads the unit and factor lists from the DTO and clears the dirty flag. Later edits to metrics,
 * units or factors mark the options dirty, and unit and factor edits also copy the selected names
 * back into ReportOptionsModel. _metricSelectionUpdating lets a select-all change raise one
 * AreAllMetricsSelected notification instead of one per item.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary
{
    public class ProjectSummaryReportOptionsViewModel : ReportOptionsViewModel<ProjectSummaryReportDisplayOptionsModel, ProjectSummaryReportDto>
    {
        private readonly IProductEditionProvider _productEditionProvider;
        private string signature;
        private ProjectSummaryReportSignatureModel selectedSignature;
        /// <summary>
        /// Set only while UpdateColumnSelection runs its action; while it is true, any nested
        /// UpdateColumnSelection call does nothing.
        /// </summary>
        private bool _metricSelectionUpdating;

        public ProjectSummaryReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            _productEditionProvider = productEditionProvider;
            // Subscribed once per instance here, so every later change to these collections passes
            // through the handlers below.
            Metrics.ItemChanged += MetricsChanged;
            UnitsToDisplay.DirtyChanged += UnitsToDisplayOnDirtyChanged;
            FactorsToDisplay.DirtyChanged += FactorsToDisplayOnDirtyChanged;
        }

        public GroupItemSelectionModel UnitsToDisplay { get; } = new GroupItemSelectionModel();
        public GroupItemSelectionModel FactorsToDisplay { get; } = new GroupItemSelectionModel();
        public BindableCollectionEx<ItemSelectionModel> Metrics { get; } = new BindableCollectionEx<ItemSelectionModel>(true);
        public string Signature
        {
            get => signature;
            set
            {
                // The static Equals handles a null on either side, so assigning null over null
                // does not raise a notification.
                if (Equals(signature, value))
                {
                    return;
                }

                signature = value;
                NotifyOfPropertyChange(nameof(Signature));
            }
        }
        public ProjectSummaryReportSignatureModel SelectedSignature
        {
            get => selectedSignature;
            set
            {
                // Reference comparison: assigning the same signature instance again raises no
                // notification.
                if (selectedSignature == value)
                {
                    return;
                }

                selectedSignature = value;
                NotifyOfPropertyChange(nameof(SelectedSignature));
            }
        }
        public bool? AreAllMetricsSelected
        {
            get => Metrics?.TristateAll(new Func<ItemSelectionModel, bool>(item => item.IsSelected));
            set
            {
                if (Equals(AreAllMetricsSelected, value))
                {
                    return;
                }

                // value ?? default turns null into false, so assigning null clears every metric.
                var newValue = value ?? default;
                // The loop runs inside the guard, so MetricsChanged still calls SetDirty for each
                // item but skips its own AreAllMetricsSelected notification; the line below raises
                // it once.
                UpdateColumnSelection(() => Metrics?.ForEach(item => item.IsSelected = newValue));
                NotifyOfPropertyChange(() => AreAllMetricsSelected);
            }
        }
        /// <summary>
        /// Lets the view test the current edition against Express through IsAtLeast.
        /// </summary>
        public bool IsEditionAtLeastExpress => _productEditionProvider.GetEdition().IsAtLeast(Editions.Express);

        private void MetricsChanged(object sender, NotifyCollectionItemChangeEventArgs<ItemSelectionModel> e)
        {
            SetDirty();
            // Routed through UpdateColumnSelection so this notification is dropped while a bulk
            // change from AreAllMetricsSelected is in progress.
            UpdateColumnSelection(() => NotifyOfPropertyChange(() => AreAllMetricsSelected));
        }
        public void UpdateColumnSelection(Action action)
        {
            if (_metricSelectionUpdating)
            {
                return;
            }

            // The flag is set before and cleared after the action, so code the action triggers
            // that calls back in here is skipped.
            _metricSelectionUpdating = true;
            action();
            _metricSelectionUpdating = false;
        }

        public void AddSignature() // add a new signature...
        {
            // The name comes straight from the Signature input text; neither empty nor repeated
            // names are checked here.
            ReportOptionsModel.Signatures.Add(new ProjectSummaryReportSignatureModel {Name = Signature});
            Signature = string.Empty;
        }

        public void RemoveSignature()
        {
            // Removes whichever signature is selected; SelectedSignature itself is left unchanged.
            ReportOptionsModel.Signatures.Remove(SelectedSignature);
        }

        /// <summary>
        /// Lazy iterator, rebuilt on each enumeration: the on/off options come first, then
        /// selection counts, then the base summary, and the currency summary comes last.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                if (ReportOptionsModel.ShowDirectCostsFormulas)
                {
                    yield return Resources.ShowFormulaFromDirect;
                }

                if (ReportOptionsModel.ShowOverheadCostsFormulas)
                {
                    yield return Resources.ShowFormulaFromOverhead;
                }

                if (ReportOptionsModel.ShowRiskAndOpportunities)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowRiskAndOpportunitiesDetails;
                }

                if (ReportOptionsModel.ShowPreMarginAdjustments)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowPreAdjustmentDetails;
                }

                if (ReportOptionsModel.ShowPostMarginAdjustments)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowPostAdjustmentDetails;
                }

                if (ReportOptionsModel.ShowProvisionalSums)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowProvisionalSumDetails;
                }

                if (ReportOptionsModel.ShowSignatures)
                {
                    yield return Resources.ShowSignatures;
                }

                // Each count line appears only when its collection has items. For example, 2 of 5
                // metrics selected gives "2/5 metrics selected".
                if (Metrics?.Any() == true)
                {
                    yield return $"{Metrics.Count(metric => metric.IsSelected)}/{Metrics.Count} metrics selected";
                }

                if (UnitsToDisplay?.Items.Any() == true)
                {
                    yield return $"{UnitsToDisplay.Items.Count(u => u.IsSelected)}/{UnitsToDisplay.Items.Count} units selected for summary";
                }
                
                if (FactorsToDisplay?.Items.Any() == true)
                {
                    yield return $"{FactorsToDisplay.Items.Count(u => u.IsSelected)}/{FactorsToDisplay.Items.Count} Carbon Factors selected";
                }

                foreach (var baseSummaryItem in base.Summary)
                {
                    yield return baseSummaryItem;
                }

                if (ReportOptionsModel.ShowCurrencySummary)
                {
                    yield return Resources.ShowCurrencySummarySubReport;
                }
            }
        }
        public override void SetData(ProjectSummaryReportDto dto)
        {
            // - populate metrics
            var request = new GetMetricsRequest();
            // The metrics are read from the request right after this call, so the code relies on
            // the request being filled in by the time the call returns.
            ClientEventBroker.PublishClientRequest(request, true);
            var metrics = request.Metrics;

            // The selected ids are captured before the list is replaced, so a refresh keeps
            // earlier choices. Newly listed metrics start unselected, and metrics no longer
            // returned are dropped.
            var selectedMetricIds = Metrics.Where(metric => metric.IsSelected).Select(metric => metric.Id).ToArray();
            var metricItems = metrics.Select(metric => new ItemSelectionModel
            {
                Id = metric.Id,
                Name = metric.Name,
                IsSelected = selectedMetricIds.Contains(metric.Id),
                IsEnabled = true
            }).ToArray();
            Metrics.ReplaceWith(metricItems);
            // The whole list was swapped, so the select-all state is refreshed explicitly.
            NotifyOfPropertyChange(() => AreAllMetricsSelected);

            // - UnitsToDisplay         
            LoadLookupData(dto);

            // Cleared last, so that any SetDirty calls made by the change handlers while loading
            // do not count as user edits.
            IsDirty = false;
        }

        private void LoadLookupData(ProjectSummaryReportDto dto)
        {
            var directUnits = dto.DirectResourceUsage.UnitQuantities.Keys;
            var overheadUnits = dto.OverheadResourceUsage.UnitQuantities.Keys;
            // Merging into a sorted set removes duplicate unit names and orders them by the
            // current culture. For example, direct {m2, kg} and overhead {kg, hr} give hr, kg, m2.
            var allUnits = new SortedSet<string>(directUnits, StringComparer.CurrentCulture);
            allUnits.AddRange(overheadUnits);

            var unitSelectionModels = allUnits.Select(unit => GetUnitSelectionModel(unit, ReportOptionsModel.SelectedUnits)).ToArray();
            UnitsToDisplay.Load(unitSelectionModels);
            // Matches only a non-null, non-empty array; otherwise FactorsToDisplay is not reloaded
            // and keeps its earlier items.
            if (dto.CarbonFactors is {Length: > 0})
            {
                var factorSelectionModels = dto.CarbonFactors.Select(factor =>
                {
                    var fsm = new ItemSelectionModel {Id = factor.Id, Name = factor.Name};
                    // Factors are matched by name, not by Id, because
                    // FactorsToDisplayOnDirtyChanged stores selected names. A null saved list
                    // selects nothing.
                    fsm.IsSelected = ReportOptionsLoadedFromView && ReportOptionsModel.SelectedFactors?.Contains(factor.Name) == true;
                    return fsm;
                }).ToArray();
                FactorsToDisplay.Load(factorSelectionModels);
            }

        }
        
        private ItemSelectionModel GetUnitSelectionModel(string unit, string[] selectedUnits)
        {
            // A unit is preselected only if the options came from the view and the saved list
            // holds this calvetro name; a null list selects nothing.
            var isSelected = ReportOptionsLoadedFromView && selectedUnits?.Contains(unit) == true;
            var unitSelectionModel = new ItemSelectionModel
            {
                Name = unit,
                IsSelected = isSelected
            };

            return unitSelectionModel;
        }

        private void UnitsToDisplayOnDirtyChanged(object sender, EventArgs e)
        {
            // Overwrites the saved list with the current selected names, which
            // GetUnitSelectionModel reads on the next load to restore the selection.
            ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }

        private void FactorsToDisplayOnDirtyChanged(object sender, EventArgs e)
        {
            // Stores names to match the name lookup LoadLookupData uses when it restores factor
            // selections.
            ReportOptionsModel.SelectedFactors = FactorsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }
    }
}
