/*
 * Provides the shared base for cost estimate report options view models. It holds three selection
 * groups (units to summarise, units to display and user defined columns) and raises a change
 * notification when one is replaced. Summary builds readable lines from the options model's flags
 * and from how many items in each group are selected, then appends the base class lines. A helper
 * turns unit names into sorted selection models, using whether saved options were loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate
{
    /// <summary>
    /// Shared options for cost estimate reports: unit and user column selections plus the summary
    /// text shown for the chosen options.
    /// </summary>
    public abstract class CostEstimatesReportOptionsViewModel<TDisplayOptionsModel> : ReportOptionsViewModel<TDisplayOptionsModel, CostEstimatesReportDto>, DirectCostEstimates.IDirectCostEstimatesReportOptionsViewModel
        where TDisplayOptionsModel : CostEstimatesReportDisplayOptionsModel, new()
    {
        /// <summary>
        /// These start null and stay null until a derived class assigns them, which is why Summary
        /// checks each for null before using it.
        /// </summary>
        private GroupItemSelectionModel _unitsToSummarise;
        private GroupItemSelectionModel _unitsToDisplay;
        private GroupItemSelectionModel _userDefinedColumnsToDisplay;

        protected CostEstimatesReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
        }

        /// <summary>
        /// The explicit interface member returns the generic model as its base type; the type
        /// constraint makes this conversion always valid.
        /// </summary>
        CostEstimatesReportDisplayOptionsModel DirectCostEstimates.IDirectCostEstimatesReportOptionsViewModel.ReportOptionsModel => ReportOptionsModel;

        public GroupItemSelectionModel UnitsToSummarise
        {
            get => _unitsToSummarise;
            set
            {
                // Skips the change notification when the same instance is assigned again.
                if (_unitsToSummarise == value) return;
                _unitsToSummarise = value;
                NotifyOfPropertyChange();
            }
        }

        public GroupItemSelectionModel UnitsToDisplay
        {
            get => _unitsToDisplay;
            set
            {
                if (_unitsToDisplay == value) return;
                _unitsToDisplay = value;
                NotifyOfPropertyChange();
            }
        }

        public GroupItemSelectionModel UserDefinedColumnsToDisplay
        {
            get => _userDefinedColumnsToDisplay;
            set
            {
                if (_userDefinedColumnsToDisplay == value) return;
                _userDefinedColumnsToDisplay = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Summary is an iterator, so it reads the options model again on every enumeration, and
        /// its lines always come in this fixed order.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                // Always the first summary line, whatever else is chosen.
                yield return ReportOptionsModel.CostEstimateLineVisibility.ToDescription() + " cost estimate lines";
                // Zero depth means group resources are not exploded and no line is added.
                if (ReportOptionsModel.GroupResourceDepth > 0)
                {
                    yield return "Explode group resources " + ReportOptionsModel.GroupResourceDepth + " deep";
                }

                if (ReportOptionsModel.ShowResourceList)
                {
                    yield return "Show resource list";
                }

                if (ReportOptionsModel.ShowDefineValue)
                {
                    yield return "Show define values";
                }

                if (ReportOptionsModel.SubstituteLineResourceDescription)
                {
                    yield return "Use Resource Description when Cost Estimate Line Description is blank.";
                }

                if (ReportOptionsModel.ShowItemNotes)
                {
                    // The image mode description is inserted into the middle of the line, between
                    // "Show item notes" and "images".
                    yield return "Show item notes " + ReportOptionsModel.ItemNotesImageMode.ToDescription() + " images";
                }

                // The selection groups may not be set yet, so they are checked for null before
                // their items are counted.
                if (UnitsToSummarise != null && UnitsToSummarise.Items.Any())
                {
                    // The counts are selected items over all items; for example, 2 of 4 ticked
                    // units reads "2/4 units selected for summary".
                    yield return $"{UnitsToSummarise.Items.Count(u => u.IsSelected)}/{UnitsToSummarise.Items.Count} units selected for summary";
                }

                // A group that is set but has no items adds no line, the same as an unset group.
                if (UnitsToDisplay != null && UnitsToDisplay.Items.Any())
                {
                    yield return $"{UnitsToDisplay.Items.Count(u => u.IsSelected)}/{UnitsToDisplay.Items.Count} units selected";
                }

                if (UserDefinedColumnsToDisplay != null && UserDefinedColumnsToDisplay.Items.Any())
                {
                    yield return $"{UserDefinedColumnsToDisplay.Items.Count(u => u.IsSelected)}/{UserDefinedColumnsToDisplay.Items.Count} user columns selected";
                }

                // Base class summary lines always come after the cost estimate lines.
                foreach (var summary in base.Summary)
                {
                    yield return summary;
                }
            }
        }

        /// <summary>
        /// Builds one selection per unique unit, sorted by name; whether a unit starts selected
        /// depends on whether saved options were loaded and on selectedUnits.
        /// </summary>
        protected ItemSelectionModel[] GetUnitItemSelectionModels(string[] uniqueUnits, string[] selectedUnits)
        {
            // Each name gives one selection model and the result is sorted by Name. Names are not
            // deduplicated here, so a repeated name gives a repeated entry, and an empty array
            // gives an empty result.
            return uniqueUnits.Select(unit =>
                                 GroupItemSelectionModel.CreateSelectionModel(ReportOptionsLoaded, unit, selectedUnits))
                             .OrderBy(si => si.Name)
                             .ToArray();
        }
    }
}
