/*
 * Keeps the options for a project analysis report in step with the screen: toggles, a list of
 * signatures, unit and carbon factor picks, and grouping settings. Each public toggle writes
 * straight into the base class's ReportOptionsModel and marks the options dirty, and edits to the
 * two selection lists, or an incoming dirty message, do the same. SetData must run once report
 * data arrives, since it fills the unit and factor lists from the DTO and may then copy saved user
 * preferences over the model. Summary builds the text lines that describe the current choices, and
 * it is evaluated lazily on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Views.ProjectAnalysis;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis
{
    /// <summary>
    /// Also handles IsDirtyChangedClientMessage, so dirty changes raised elsewhere mark these
    /// options dirty too.
    /// </summary>
    public class ProjectAnalysisReportOptionsViewModel
        : ReportOptionsViewModel<ProjectAnalysisReportDisplayOptionsModel, ProjectAnalysisReportDto>,
            IHandle<IsDirtyChangedClientMessage>
    {
        private readonly IProductEditionProvider _productEditionProvider;
        /// <summary>
        /// Both lists are created here and never replaced, so the handlers attached in the
        /// constructor stay attached for the life of the view model.
        /// </summary>
        public GroupItemSelectionModel UnitsToDisplay { get; } = new();
        public GroupItemSelectionModel FactorsToDisplay { get; } = new();

        public ProjectAnalysisReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore,
            IProductEditionProvider productEditionProvider,
            ProjectAnalysisGroupingCustomisationViewModel.Factory
                projectAnalysisGroupingCustomisationViewModelFactory
        )
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            _productEditionProvider = productEditionProvider;
            // The child grouping view model is built with the current LockScope, and SetLockScope
            // below keeps it on the same scope afterwards.
            ProjectAnalysisGroupingCustomisation = projectAnalysisGroupingCustomisationViewModelFactory(
                LockScope
            );

            // These subscriptions copy each list's selection into the model whenever that list
            // reports a dirty change.
            UnitsToDisplay.DirtyChanged += UnitsToDisplayDirtyChanged;
            FactorsToDisplay.DirtyChanged += FactorsToDisplayDirtyChanged;
        }

        public ProjectAnalysisGroupingCustomisationViewModel ProjectAnalysisGroupingCustomisation { get; }

        /// <summary>
        /// Text typed for a new signature. AddSignature turns it into a list entry and then clears
        /// it.
        /// </summary>
        private string signature;

        public string Signature
        {
            get => signature;
            set
            {
                // The ordinal comparison means a value differing only in case still counts as a
                // change and raises a notification.
                if (string.Equals(signature, value, StringComparison.Ordinal))
                {
                    return;
                }

                signature = value;
                NotifyOfPropertyChange(nameof(Signature));
            }
        }

        private ProjectSummaryReportSignatureModel selectedSignature;

        public ProjectSummaryReportSignatureModel SelectedSignature
        {
            get => selectedSignature;
            set
            {
                // Uses reference equality because entries are matched by instance; two signatures
                // with the same name are still separate items.
                if (ReferenceEquals(selectedSignature, value))
                {
                    return;
                }

                selectedSignature = value;

                // CanRemoveSignature depends on the selection, so it is raised here to refresh the
                // remove guard.
                NotifyOfPropertyChange(nameof(CanRemoveSignature));
                NotifyOfPropertyChange(nameof(SelectedSignature));
            }
        }

        /// <summary>
        /// This and the toggles below all follow one pattern: setting the same value returns early,
        /// so neither a notification nor SetDirty fires for it.
        /// </summary>
        public bool HideZeroValueSummaryItems
        {
            get => ReportOptionsModel.HideZeroValueSummaryItems;
            set
            {
                if (ReportOptionsModel.HideZeroValueSummaryItems == value)
                    return;
                ReportOptionsModel.HideZeroValueSummaryItems = value;
                NotifyOfPropertyChange(() => HideZeroValueSummaryItems);
                SetDirty();
            }
        }

        public bool ShowProvisionalSumDetails
        {
            get => ReportOptionsModel.ShowProvisionalSumDetails;
            set
            {
                if (ReportOptionsModel.ShowProvisionalSumDetails == value)
                    return;
                ReportOptionsModel.ShowProvisionalSumDetails = value;
                NotifyOfPropertyChange(() => ShowProvisionalSumDetails);
                SetDirty();
            }
        }

        public bool ShowRiskOpportunitiesDetails
        {
            get => ReportOptionsModel.ShowRiskOpportunitiesDetails;
            set
            {
                if (ReportOptionsModel.ShowRiskOpportunitiesDetails == value)
                    return;
                ReportOptionsModel.ShowRiskOpportunitiesDetails = value;
                NotifyOfPropertyChange(() => ShowRiskOpportunitiesDetails);
                SetDirty();
            }
        }

        public bool ShowPreAdjustmentDetails
        {
            get => ReportOptionsModel.ShowPreAdjustmentDetails;
            set
            {
                if (ReportOptionsModel.ShowPreAdjustmentDetails == value)
                    return;
                ReportOptionsModel.ShowPreAdjustmentDetails = value;
                NotifyOfPropertyChange(() => ShowPreAdjustmentDetails);
                SetDirty();
            }
        }

        public bool ShowPostAdjustmentDetails
        {
            get => ReportOptionsModel.ShowPostAdjustmentDetails;
            set
            {
                if (ReportOptionsModel.ShowPostAdjustmentDetails == value)
                    return;
                ReportOptionsModel.ShowPostAdjustmentDetails = value;
                NotifyOfPropertyChange(() => ShowPostAdjustmentDetails);
                SetDirty();
            }
        }

        public bool ShowCurrencySummary
        {
            get => ReportOptionsModel.ShowCurrencySummary;
            set
            {
                if (ReportOptionsModel.ShowCurrencySummary == value)
                    return;
                ReportOptionsModel.ShowCurrencySummary = value;
                NotifyOfPropertyChange(() => ShowCurrencySummary);
                SetDirty();
            }
        }

        /// <summary>
        /// Lines come out in a fixed order: direct cost grouping, overhead grouping, then
        /// zero-value and signature flags, base lines, the resource type advice, unit and factor
        /// counts, and the detail flags.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                // The third argument is the rootNodeId; only customisations whose Id is greater
                // than it are counted for that schedule.
                yield return GetScheduleCostSummary(
                    CostScheduleType.DirectCostSchedule,
                    ProjectAnalysisGroupingCustomisation.Items,
                    0
                );

                yield return GetScheduleCostSummary(
                    CostScheduleType.OverheadCostSchedule,
                    ProjectAnalysisGroupingCustomisation.Items,
                    1000
                );

                if (ReportOptionsModel.HideZeroValueSummaryItems)
                {
                    yield return ClientInfrastructure.Properties.Resources.HideZeroValueSummaryItems;
                }

                if (ReportOptionsModel.ShowSignatures)
                {
                    yield return Properties.Resources.ShowSignatures;
                }

                // Lines from the base class sit in the middle of this list, after the signature
                // flag and before the grouping advice.
                foreach (var baseSummaryItem in base.Summary)
                {
                    yield return baseSummaryItem;
                }

                if (HasResourceTypeCustomisation(ProjectAnalysisGroupingCustomisation.Items))
                {
                    yield return Resources.AdviseGroupItemsMayBeShown;
                }

                // An empty list adds no line. With 3 of 5 units ticked the line reads "3/5 units
                // selected".
                if (UnitsToDisplay is { } unitsToDisplay)
                {
                    if (unitsToDisplay.Items.Any())
                    {
                        yield return $"{unitsToDisplay.Items.Count(u => u.IsSelected)}/{unitsToDisplay.Items.Count} units selected";
                    }
                }

                if (FactorsToDisplay != null && FactorsToDisplay.Items.Any())
                {
                    yield return $"{FactorsToDisplay.Items.Count(u => u.IsSelected)}/{FactorsToDisplay.Items.Count} Carbon Factors selected";
                }

                if (ShowCurrencySummary)
                {
                    yield return Properties.Resources.ShowCurrencySummarySubReport;
                }

                if (ShowProvisionalSumDetails)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowProvisionalSumDetails;
                }

                if (ShowRiskOpportunitiesDetails)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowRiskAndOpportunitiesDetails;
                }

                if (ShowPreAdjustmentDetails)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowPreAdjustmentDetails;
                }

                if (ShowPostAdjustmentDetails)
                {
                    yield return ClientInfrastructure.Properties.Resources.ShowPostAdjustmentDetails;
                }
            }
        }

        /// <summary>
        /// Caliburn.Micro uses this Can-prefixed property as the guard for RemoveSignature, so
        /// removal needs both a non-empty list and a selection.
        /// </summary>
        public bool CanRemoveSignature => ReportOptionsModel.Signatures.Any() && SelectedSignature.IsNotNull();

        /// <summary>
        /// The unit picker shows only when the current product edition is at least GigaTon.
        /// </summary>
        public bool IsUnitsToDisplayVisible =>
            _productEditionProvider.GetEdition().IsAtLeast(Editions.GigaTon);

        /// <summary>
        /// Adds a signature named from the typed text, selects it, and clears the text so the next
        /// name can be typed.
        /// </summary>
        public void AddSignature()
        {
            var selectedSignaturePreview = new ProjectSummaryReportSignatureModel { Name = Signature };

            ReportOptionsModel.Signatures.Add(selectedSignaturePreview);
            SelectedSignature = selectedSignaturePreview;

            Signature = string.Empty;
            // Raised again here because the list grew from empty, which can enable removal even
            // when the selection setter has already fired.
            NotifyOfPropertyChange(nameof(CanRemoveSignature));

            // The view can be absent or of another type, so both UI calls are null-guarded. The
            // new entry is scrolled into view and the input box gets focus again.
            var view = GetView() as ProjectAnalysisReportOptionsView;
            view?.Signatures.ScrollIntoView(SelectedSignature);
            view?.Signature.Focus();
        }

        /// <summary>
        /// Removes the selected signature and moves the selection to a neighbour so the user can
        /// keep removing.
        /// </summary>
        public void RemoveSignature()
        {
            // The index is read before removal because the item can no longer be found once it is
            // gone.
            var selectedSignatureIndex = ReportOptionsModel.Signatures.IndexOf(SelectedSignature);

            ReportOptionsModel.Signatures.Remove(SelectedSignature);
            NotifyOfPropertyChange(nameof(CanRemoveSignature));

            // Example: removing index 2 of [a, b, c] selects index 1 (b). Removing index 0 of [a,
            // b] selects index 0, which is now b. Removing the only item gives index 0 of an empty
            // list, so ElementAtOrDefault returns null and nothing is selected.
            var removedIndex = selectedSignatureIndex == 0 ? selectedSignatureIndex : selectedSignatureIndex - 1;

            SelectedSignature = ReportOptionsModel.Signatures.ElementAtOrDefault(removedIndex);
        }

        /// <summary>
        /// Passes the scope to the grouping child as well, so both stay under the same lock scope.
        /// </summary>
        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            ProjectAnalysisGroupingCustomisation.SetLockScope(lockScope);
        }

        /// <summary>
        /// True when any grouping is by resource type, which adds the advice line to Summary.
        /// </summary>
        private static bool HasResourceTypeCustomisation(
            BindableCollectionEx<GroupingCustomisationModel> items
        ) =>
            items.Any(
                i =>
                    i.CustomisedGrouping == CustomisedGroupingEnum.ResourceType
            );

        /// <summary>
        /// Builds the summary block for one schedule: a heading line with the count, then a
        /// numbered line for each grouping. With no qualifying customisation it returns only the
        /// no-formatting message.
        /// </summary>
        private static string GetScheduleCostSummary(
            CostScheduleType scheduleType,
            IReadOnlyCollection<GroupingCustomisationModel> customisations,
            int rootNodeId
        )
        {
            // Counts customisations for this schedule that have a real grouping and an Id above
            // rootNodeId. The count fills the heading and its plural form.
            var formattingOptionCount = customisations.Count(
                i =>
                    i.ScheduleCustomisationType == scheduleType
                    && i.CustomisedGrouping != CustomisedGroupingEnum.None
                    && i.Id > rootNodeId
            );

            if (formattingOptionCount <= 0)
            {
                return string.Format(
                    Properties.Resources.ProjectAnalysisNoFormattingOptionsFormattedMessage,
                    scheduleType.ToDescription()
                );
            }

            var formattedMessage = string.Format(
                Properties.Resources.ProjectAnalysisFormattingOptionsFormattedMessage,
                scheduleType.ToDescription(),
                formattingOptionCount,
                formattingOptionCount.Pluralize()
            );

            // The counter is captured by the Select lambda. ToArray runs it once, in order, so
            // entries come out as "1. …", "2. …" and so on. Example: groupings A and B give "1. A
            // \n2. B".
            var count = 1;
            var formattingOptionSummaryItems = customisations
                .Where(
                    i => i.ScheduleCustomisationType == scheduleType
                         && i.CustomisedGrouping != default
                )
                .Select(i => $"{count++}. {i.CustomisedGrouping.ToDescription()}")
                .ToArray();

            // Lines are joined with a space before each newline, and the heading is put above them
            // the same way.
            var formattingOptionSummaryItem = string.Join(" \n", formattingOptionSummaryItems);
            var scheduleTypeSummaryItem = $"{formattedMessage} \n{formattingOptionSummaryItem}";

            return scheduleTypeSummaryItem;
        }



        /// <summary>
        /// Units are sorted before display, while factors keep the DTO order. An item starts ticked
        /// if the model already lists it, with factors matched by Name rather than Id.
        /// </summary>
        public override void SetData(ProjectAnalysisReportDto dto)
        {
            // load unit list
            var units = dto.AvailableUnits
                .OrderBy(unit => unit)
                .Select(unit => new ItemSelectionModel
                {
                    Name = unit,
                    IsSelected = ReportOptionsModel.SelectedUnits.Contains(unit)
                })
                .ToArray();

            // Both lists are loaded before the early return below, so they refresh on every call
            // whether or not preferences are applied.
            UnitsToDisplay.Load(units);

            // load carbon factor list
            var factors = dto.AvailableCarbonFactors
                .Select(factor => new ItemSelectionModel
                {
                    Id = factor.Id,
                    Name = factor.Name,
                    IsSelected = ReportOptionsModel.SelectedFactors.Contains(factor.Name)
                })
                .ToArray();

            FactorsToDisplay.Load(factors);


            // Saved preferences are copied in only when ReportOptionsLoadedFromView is set.
            // Otherwise the model is left as it is.
            if (!ReportOptionsLoadedFromView)
            {
                return;
            }

            // The stored display options are read from the user preference store and then copied
            // over the current model in two steps.
            var displayOptionsModel = _userPreferenceStore
                .GetOrCreate<ProjectAnalysisReportDisplayOptionsModel>(false);

            MigrateGeneralReportOptions(displayOptionsModel);
            MigrateReportOptions(displayOptionsModel);
        }

        /// <summary>
        /// Copies four detail flags and the grouping customisations into the model. It writes the
        /// model directly, so no property notifications or SetDirty calls happen here.
        /// </summary>
        private void MigrateReportOptions(ProjectAnalysisReportDisplayOptionsModel displayOptionsModel)
        {
            ReportOptionsModel.ShowPostAdjustmentDetails = displayOptionsModel.ShowPostAdjustmentDetails;
            ReportOptionsModel.ShowPreAdjustmentDetails = displayOptionsModel.ShowPreAdjustmentDetails;
            ReportOptionsModel.ShowProvisionalSumDetails = displayOptionsModel.ShowProvisionalSumDetails;
            ReportOptionsModel.ShowRiskOpportunitiesDetails = displayOptionsModel.ShowRiskOpportunitiesDetails;
            ReportOptionsModel.Customisations = displayOptionsModel.Customisations;
        }

        /// <summary>
        /// Any dirty-change message from the event broker marks these options dirty, whatever its
        /// contents.
        /// </summary>
        public void Handle(IsDirtyChangedClientMessage message)
        {
            SetDirty();
        }

        /// <summary>
        /// Stores the ticked unit names as a new array snapshot, so the model does not follow later
        /// changes in the list, then marks the options dirty.
        /// </summary>
        private void UnitsToDisplayDirtyChanged(object sender, EventArgs e)
        {
            ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }

        /// <summary>
        /// Same as for units: ticked factor names are copied as an array and the options are marked
        /// dirty.
        /// </summary>
        private void FactorsToDisplayDirtyChanged(object sender, EventArgs e)
        {
            ReportOptionsModel.SelectedFactors = FactorsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }
    }
}
